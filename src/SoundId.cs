/// <summary>
/// Identifiers for game sounds; Null has value zero, so it is the default for an unset field.
/// </summary>
public enum SoundId
{
    Null,
    OnClick,
    OnItemPick,
    Door,
    BackGroud,
    OnDeath,
    OnGameEnd
}
