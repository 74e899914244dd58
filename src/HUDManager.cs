/*
 * Passes health updates to its visualizer when one is set, and destroys its own object on
 * EnemyDied.
 */
using UnityEngine;

public class HUDManager : MonoBehaviour {
  public HUDVisualizer hudVisualizer;

  public void UpdateHud(HUDINFO hudinfo) {
    if (hudVisualizer) {
      hudVisualizer.UpdateHud(hudinfo);
    }
  }

  void EnemyDied() {
    Destroy(gameObject);
  }
}
