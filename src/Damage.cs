/// <summary>
/// A hit passed to Door.TakeDamage; value scales the explosion force.
/// </summary>
[System.Serializable]
public class Damage {
  public float value;
}
