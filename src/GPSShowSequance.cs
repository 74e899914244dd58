/// <summary>
/// Two GPS display modes: always shown, or turn by turn.
/// </summary>
public enum GPSShowSequance
{
    AlwaysShow,
    TurnByTurn
}
