using UnityEngine;

public class GPSPoint : Point {
  // Start is called before the first frame update
  private void Start() { }

// Update is called once per frame
  private void Update() { }

  /// <summary>
  /// Receiver for the EnemyDied message; a disabled point is no longer chosen by GPSController and
  /// is dropped if it is the current target.
  /// </summary>
  public void EnemyDied() {
    enabled = false;
  }
}
