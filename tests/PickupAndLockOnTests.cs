/*
 * Checks that a health pickup heals only a Player-tagged character below full health, shows a
 * message to a full one, and is destroyed once used. Also checks the lock-on helpers that lift a
 * point above a collider's bounds centre and map it into canvas units.
 */
using Invector;
using UnityEngine;
using Xunit;

public class PickupAndLockOnTests : SceneTest {
  /// <summary>
  /// Keeps the last text passed to its ShowText method, so a test can read what the character was
  /// told.
  /// </summary>
  class TextReceiver : MonoBehaviour {
    public string shown;

    void ShowText(string text) {
      shown = text;
    }
  }

  /// <summary>
  /// Characters get a collider so Touch can pass one to the trigger, and a TextReceiver to catch
  /// shown text; max health is fixed at 100.
  /// </summary>
  static vCharacter Character(string tag, float health) {
    var character = Make<vCharacter>("Character");
    character.gameObject.tag = tag;
    character.currentHealth  = health;
    character.maxHealth      = 100;
    character.gameObject.AddComponent<BoxCollider>();
    character.gameObject.AddComponent<TextReceiver>();
    return character;
  }

  static vHealthItem Pickup() {
    var pickup = Make<vHealthItem>("Pickup");
    pickup.value = 25;
    pickup.gameObject.AddComponent<BoxCollider>();
    return pickup;
  }

  /// <summary>
  /// A frame runs after the trigger so any object destroyed in the handler is gone before the test
  /// asserts.
  /// </summary>
  static void Touch(Component a, Component b) {
    EngineLoop.Trigger("OnTriggerEnter", a.GetComponent<Collider>(), b.GetComponent<Collider>());
    Frames(1);
  }

  [Fact]
  public void HealthPickupHealsAPlayerBelowMaxUpToMaxAndIsUsedUp() {
    // 90 + 25 would be 115, but healing stops at the maximum of 100.
    var player = Character("Player", 90);
    var pickup = Pickup();

    Touch(player, pickup);

    Assert.Equal(100, player.currentHealth);
    Assert.False(pickup);
  }

  [Fact]
  public void HealthPickupStaysForAFullPlayerOrAnotherTag() {
    var player = Character("Player", 100);
    var enemy  = Character("Enemy", 50);
    var pickup = Pickup();

    // A full player gets the "Health is Full" text and an Enemy-tagged character stays at 50, so
    // neither touch uses up the pickup.
    Touch(player, pickup);
    Touch(enemy, pickup);

    Assert.True(pickup);
    Assert.Equal("Health is Full", player.GetComponent<TextReceiver>().shown);
    Assert.Equal(50, enemy.currentHealth);
  }

  [Fact]
  public void LockOnPointIsAboveTheBoundsCentreAndMapsToCanvasUnits() {
    var target = Make<BoxCollider>("Target");
    target.size = new Vector3(2, 2, 2);
    var camera = Make<Camera>("Camera");
    var canvas = new GameObject("Canvas", typeof(RectTransform)).AddComponent<Canvas>();
    ((RectTransform) canvas.transform).sizeDelta = new Vector2(1920, 1080);

    // The box's diagonal is sqrt 12 = 3.4641; half of it lifts the centre.
    Assert.Equal(1.7320508f, target.transform.GetPointOffBoundsCenter(0.5f).y, 4);

    // Lowering the box by the lift puts the lifted point at y 0, straight ahead of the camera at
    // distance 10, and it lands at the canvas's (0, 0), so canvas units count from the centre.
    target.transform.position = new Vector3(0, -1.7320508f, 10);
    var ahead = target.transform.GetScreenPointOffBoundsCenter(canvas, camera, 0.5f);
    Assert.Equal(0, ahead.x, 2);
    Assert.Equal(0, ahead.y, 2);

    // At distance 10 a 60 degree view is 2 tan 30 x 10 = 11.547 high and 20.528 wide at 16:9, so
    // 2.5 to the right is 2.5 / 20.528 of the width: 0.12178 x 1920 canvas units.
    target.transform.position = new Vector3(2.5f, -1.7320508f, 10);
    Assert.Equal(233.83f, target.transform.GetScreenPointOffBoundsCenter(canvas, camera, 0.5f).x, 1);
  }
}
