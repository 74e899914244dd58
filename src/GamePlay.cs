/*
 * Sets the static instance, shows the level object at the index LevelManager reports, and gives
 * the player the door keys that level starts with.
 */
using System.Collections.Generic;
using Cinemachine;
using UnityEngine;

public class GamePlay : MonoBehaviour {
  /// <summary>
  /// Assigned in Start, so code that reads it earlier finds it null.
  /// </summary>
  public static GamePlay instance;

  [Header("levels")] public List<GameObject> levels;
  public int         currentLevel;

  public CinemachineVirtualCamera playerCamera;
  public GameObject               Player;

  private void Start() {
    instance     = this;
    currentLevel = LevelManager.Instance.GetCurrentLevelIndex();
    // Fails if the reported index lies outside the levels list.
    levels[currentLevel].SetActive(true);

    // Levels 1 to 4 each add keys that Door matches by name; AddKey skips duplicates, and any
    // other index adds none.
    if (currentLevel == 1) {
      Player.GetComponent<IntractablesManager>().AddKey("PlayerCellDoor");
    }

    if (currentLevel == 2) {
      Player.GetComponent<IntractablesManager>().AddKey("PlayerCellDoor");
    }

    if (currentLevel == 3) {
      Player.GetComponent<IntractablesManager>().AddKey("PlayerCellDoor");
      Player.GetComponent<IntractablesManager>().AddKey("TunnelDoorKey");
    }

    if (currentLevel == 4) {
      Player.GetComponent<IntractablesManager>().AddKey("TunnelDoorKey");
      Player.GetComponent<IntractablesManager>().AddKey("MainEntrance");
      Player.GetComponent<IntractablesManager>().AddKey("PlayerCellDoor");
      Player.GetComponent<IntractablesManager>().AddKey("TunnelHorizontalGatekey");
    }
  }
}
