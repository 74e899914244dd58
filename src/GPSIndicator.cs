using UnityEngine;
using UnityEngine.UI;

public class GPSIndicator : MonoBehaviour {
  public GPSController con;
  public RectTransform dircArrow;
  public Image         image;

  public Vector3 newTargetPos;
  public Vector3 NewPlayerPos;

  Vector3 difference;
  Vector3 DifferenceNormalized;

  public Vector3 Up;
  public float   Angle;
  public Canvas  canv;
  public Camera  cam;

  // Start is called before the first frame update
  private void Start() { }

// Update is called once per frame
  private void Update() {
    // Hides the arrow image while there is no target, and shows it again once one exists.
    if (!con.Target) {
      if (image.enabled) {
        image.enabled = false;
      }

      return;
    }
    else {
      if (!image.enabled) {
        image.enabled = true;
      }
    }

    // Both positions are projected to the screen and flattened onto it, so the arrow points from
    // the player to the target as the camera sees them.
    newTargetPos = cam.WorldToScreenPoint(con.Target.transform.position);
    newTargetPos.z = 0;
    NewPlayerPos = cam.WorldToScreenPoint(con.Player.transform.position);
    NewPlayerPos.z = 0;

    difference           = newTargetPos                        - NewPlayerPos;
    DifferenceNormalized = difference.normalized;

    Debug.DrawLine(newTargetPos, NewPlayerPos, Color.white);


    // The axis points out of the screen, so the angle grows counterclockwise from right.
    Up    = Vector3.back;
    Angle = Vector3.SignedAngle(DifferenceNormalized, Vector3.right, Up);

    // Only z is set, so the arrow turns in the canvas plane.
    dircArrow.eulerAngles = new Vector3(0, 0, Angle);
  }
}
