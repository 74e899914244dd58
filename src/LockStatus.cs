/// <summary>
/// A two-value lock status, marked serializable so that serializers can store it as a field.
/// </summary>
[System.Serializable]
public enum LockStatus
{
    Locked,
    Unlocked
}
