/*
 * Runs an enemy's health HUD through frames: HUDManager passes health to a bar that fills at once
 * and hands the value on to a trailing bar that drains over time. Zero health disables the enemy's
 * GPSPoint and removes the enemy on the next frame. Its canvas also turns toward the main camera.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// An enemy holding a canvas that holds the health bar and its trailing bar, seen by the main camera.
/// </summary>
public class HealthBarTests : SceneTest {
  readonly Camera              mainCamera;
  readonly HUDManager          enemy;
  readonly GameObject          canvas;
  readonly HUDVisualizer       bar;
  readonly HUDSlowlyVisualizer trail;

  public HealthBarTests() {
    mainCamera            = Make<Camera>("Main Camera");
    mainCamera.gameObject.tag = "MainCamera";
    mainCamera.transform.position = new Vector3(0, 0, -10);
    enemy  = Make<HUDManager>("Enemy");
    enemy.gameObject.AddComponent<GPSPoint>();
    canvas = new GameObject("Canvas", typeof(RectTransform));
    canvas.transform.SetParent(enemy.transform);
    canvas.AddComponent<Canvas>();
    canvas.AddComponent<CanvasController>();
    bar   = Make<HUDVisualizer>("Bar", canvas);
    trail = Make<HUDSlowlyVisualizer>("Trail", canvas);
    bar.gameObject.AddComponent<Image>();
    trail.gameObject.AddComponent<Image>();
    trail.speed         = 1;
    bar.slowHUD         = trail;
    enemy.hudVisualizer = bar;
    // One frame lets every component start before a test sends health values.
    Frames(1);
  }

  [Fact]
  public void BarJumpsTrailDrainsAndNoHealthRemovesTheEnemy() {
    // 30 of 120 sets the bar to 0.25 at once, while the trail still shows full.
    enemy.UpdateHud(new HUDINFO(30, 120));
    Assert.Equal(0.25f, bar.fill.fillAmount);
    Assert.Equal(1, trail.fill.fillAmount);

    // Each 0.1 second frame drains the trail by speed times deltaTime, so 1 × 0.1 takes it from 1
    // to 0.9.
    Frames(1);
    Assert.Equal(0.9f, trail.fill.fillAmount, 5);
    // It stops at the first step below 0.25, as the drain overshoots by up to one step.
    Frames(10);
    Assert.Equal(0.2f, trail.fill.fillAmount, 5);
    Assert.False(trail.Decreasing);

    // The GPSPoint is disabled at once, but the enemy stays until the next frame, when it goes
    // along with its canvas and bar.
    enemy.UpdateHud(new HUDINFO(0, 120));
    Assert.False(enemy.GetComponent<GPSPoint>().enabled);
    Assert.True(enemy);
    Frames(1);
    Assert.False(enemy);
    Assert.False(canvas);
    Assert.False(bar);
  }

  [Fact]
  public void TrailDrainedToEmptyHidesItself() {
    // At speed 10 one 0.1 second frame drains the full 1 down to 0.
    trail.speed = 10;
    trail.UpdateHud(new HUDINFO(0, 120));
    Frames(1);

    Assert.False(trail.gameObject.activeSelf);
    Assert.False(trail.Decreasing);
  }

  [Fact]
  public void CanvasFacesTheMainCameraEveryFrame() {
    mainCamera.transform.position = new Vector3(3, 4, 0);
    Frames(1);

    // The canvas sits at the origin and the camera at (3, 4, 0), so facing it means a forward of
    // (3, 4, 0) / 5 = (0.6, 0.8, 0).
    var forward = canvas.transform.rotation * new Vector3(0, 0, 1);
    Assert.Equal(0.6f, forward.x, 5);
    Assert.Equal(0.8f, forward.y, 5);
    Assert.Equal(0, forward.z, 5);
  }
}
