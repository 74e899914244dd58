/*
 * Drives the GPS parts through frames: a controller choosing a GPSPoint as its target, an
 * indicator that hides or points an arrow toward that target, and a map turned by a camera's yaw.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GpsTests : SceneTest {
  readonly GPSController controller;

  /// <summary>
  /// Each test starts with a controller whose Player is itself a GPSPoint, and the checks show that
  /// point is not picked as Target.
  /// </summary>
  public GpsTests() {
    controller        = Make<GPSController>("GPS");
    controller.Player = Make<GPSPoint>("Player");
  }

  [Fact]
  public void ControllerTargetsTheFirstEnabledPointAndMovesOnWhenItGoes() {
    var first  = Make<GPSPoint>("Enemy1");
    var second = Make<GPSPoint>("Enemy2");

    Frames(1);
    Assert.Same(first, controller.Target);

    // Losing the target takes two frames to settle: the first clears Target, the next picks the
    // remaining enabled point.
    first.gameObject.SetActive(false);
    Frames(1);
    Assert.Null(controller.Target);
    Frames(1);
    Assert.Same(second, controller.Target);

    // Once the last point reports its death, no target is left after three frames.
    second.EnemyDied();
    Frames(3);
    Assert.Null(controller.Target);
  }

  [Fact]
  public void IndicatorHidesWithoutTargetAndTurnsTheArrowToIt() {
    var indicator = Make<GPSIndicator>("Indicator");
    indicator.con       = controller;
    indicator.cam       = indicator.gameObject.AddComponent<Camera>();
    indicator.image     = indicator.gameObject.AddComponent<Image>();
    indicator.dircArrow = (RectTransform) new GameObject("Arrow", typeof(RectTransform)).transform;
    controller.Player.transform.position = new Vector3(0, 0, 10);

    // With no GPSPoint besides the player, the indicator hides its image.
    Frames(1);
    Assert.False(indicator.image.enabled);

    Make<GPSPoint>("Enemy").transform.position = new Vector3(-3, 4, 10);
    Frames(1);

    // Seen by a camera at the origin, the target is up and to the left of the player, at
    // atan2(4, -3) = 126.8699 degrees from right.
    Assert.True(indicator.image.enabled);
    Assert.Equal(126.8699f, indicator.dircArrow.eulerAngles.z, 3);
  }

  [Fact]
  public void MapTurnsWithTheCameraYaw() {
    var map = Make<GPSCameraMove>("Map");
    map.cam = new GameObject("Camera").transform;
    map.cam.eulerAngles = new Vector3(10, 30, 0);
    map.transform.eulerAngles = new Vector3(20, 15, 40);

    Frames(1);

    // The map keeps its own x tilt, drops its y and takes the camera's yaw plus 180 as z: 30 + 180
    // = 210.
    var angles = map.transform.eulerAngles;
    Assert.Equal(20, angles.x, 3);
    Assert.Equal(0, angles.y, 3);
    Assert.Equal(210, angles.z, 3);
  }
}
