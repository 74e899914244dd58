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

    // World positions go through ScreenToViewportPoint, then x is scaled by 1000 so that
    // horizontal offsets dominate the difference vector.
    newTargetPos = cam.ScreenToViewportPoint(con.Target.transform.position);
    newTargetPos.x *= 1000;
    NewPlayerPos = cam.ScreenToViewportPoint(con.Player.transform.position);
    NewPlayerPos.x *= 1000;

    difference           = newTargetPos                        - NewPlayerPos;
    DifferenceNormalized = difference.normalized;

    Debug.DrawLine(newTargetPos, NewPlayerPos, Color.white);


    // The rotation axis is the normal of the plane holding difference and player position; if the
    // two are parallel it normalizes to zero.
    Up    = Vector3.Cross(difference, NewPlayerPos).normalized;
    Angle = Vector3.SignedAngle(DifferenceNormalized, Vector3.right, Up);

    var eulerAngles = dircArrow.eulerAngles;

    // Only z is set, so the arrow turns in the canvas plane.
    dircArrow.eulerAngles = new Vector3(0, 0, Angle);
  }
}
