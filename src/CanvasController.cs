using UnityEngine;

public class CanvasController : MonoBehaviour {
  // Start is called before the first frame update
  private void Start() { }

// Update is called once per frame
  private void Update() {
    // Billboard: turns the canvas to face the main camera every frame.
    transform.LookAt(Camera.main.transform);
  }

  /// <summary>
  /// Receiver for the EnemyDied message that HUDVisualizer sends upwards; removes the whole health
  /// bar.
  /// </summary>
  void EnemyDied() {
    Destroy(gameObject);
  }
}
