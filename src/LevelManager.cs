using UnityEngine;

/// <summary>
/// Scene-wide singleton, set in Awake; holds the index of the level being played.
/// </summary>
public class LevelManager : MonoBehaviour {
  public static LevelManager Instance;

  public int currentLevelIndex;

  private void Awake() {
    Instance = this;
  }

  public int GetCurrentLevelIndex() {
    return currentLevelIndex;
  }
}
