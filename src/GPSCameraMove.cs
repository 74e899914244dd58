using UnityEngine;

public class GPSCameraMove : MonoBehaviour {
  public Transform cam;

  // Start is called before the first frame update
  private void Start() { }

// Update is called once per frame
  private void Update() {
    // Keeps the current x, zeroes y, and sets z to the camera yaw plus 180, so the map view turns
    // with the camera about its own z alone.
    transform.eulerAngles = new Vector3(transform.eulerAngles.x, 0, cam.eulerAngles.y + 180);
  }
}
