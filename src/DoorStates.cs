/// <summary>
/// Enums describing a door: its lock state, horizontal or vertical movement, and open or close
/// progress.
/// </summary>
public enum DoorLockState
{
    Locked,
    Unlocked
}

public enum DoorMovementWay
{
    Horizontal,
    Vertical
}

public enum DoorOpenState
{
    Close,
    Open,
    Opening,
    Closing,
    Broken
}
