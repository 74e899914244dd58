using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GpsTests : SceneTest {
  readonly GPSController controller;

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

    first.gameObject.SetActive(false);
    Frames(1);
    Assert.Null(controller.Target);
    Frames(1);
    Assert.Same(second, controller.Target);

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
    controller.Player.transform.position = new Vector3(0, 1080, 0);

    Frames(1);
    Assert.False(indicator.image.enabled);

    Make<GPSPoint>("Enemy").transform.position = new Vector3(1.92f, 2160, 1);
    Frames(1);

    // On a 1920x1080 camera the player is at (0, 1, 0) and the target at (1, 2, 1) once x is
    // scaled by 1000: the difference (1, 1, 1) is acos(1 / sqrt 3) = 54.7356 degrees from right,
    // turning against the axis difference x player, so the arrow's z is 360 - 54.7356.
    Assert.True(indicator.image.enabled);
    Assert.Equal(305.2644f, indicator.dircArrow.eulerAngles.z, 3);
  }

  [Fact]
  public void MapTurnsWithTheCameraYaw() {
    var map = Make<GPSCameraMove>("Map");
    map.cam = new GameObject("Camera").transform;
    map.cam.eulerAngles = new Vector3(10, 30, 0);
    map.transform.eulerAngles = new Vector3(20, 0, 40);

    Frames(1);

    var angles = map.transform.eulerAngles;
    Assert.Equal(20, angles.x, 3);
    Assert.Equal(40, angles.y, 3);
    Assert.Equal(210, angles.z, 3);
  }
}
