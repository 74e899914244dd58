using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// A player with a detector in reach of keys, books and doors, a SoundManager and a Writer.
/// </summary>
public class DoorAndKeyTests : SceneTest {
  /// <summary>
  /// The detector's mask holds only this layer's bit, 256; an item moved off the layer is not
  /// noticed, as the first test shows.
  /// </summary>
  const int intractableLayer = 8;

  readonly IntractablesManager  player;
  readonly IntractablesDetector detector;
  readonly SoundManager         soundManager;
  readonly Writer               writer;
  readonly AudioClip            pickClip = new AudioClip { name = "pick" };
  readonly AudioClip            doorClip = new AudioClip { name = "door" };

  public DoorAndKeyTests() {
    player   = Make<IntractablesManager>("Player");
    // The detector is the player's child; Meet uses its collider as the player's side.
    detector = Make<IntractablesDetector>("Detector", player.gameObject);
    detector.gameObject.AddComponent<BoxCollider>();
    detector.Layermask      = 1 << intractableLayer;
    detector.DoorButton     = new GameObject("DoorButton");
    detector.PickItemButton = new GameObject("PickItemButton");
    // The buttons start hidden so the tests can see the detector show them.
    detector.DoorButton.SetActive(false);
    detector.PickItemButton.SetActive(false);
    soundManager             = Make<SoundManager>("SoundManager");
    soundManager.audioSource = soundManager.gameObject.AddComponent<AudioSource>();
    soundManager.sounds.Add(new Sound { id = SoundId.OnItemPick, clip = pickClip });
    soundManager.sounds.Add(new Sound { id = SoundId.Door, clip = doorClip });
    writer      = Make<Writer>("Writer");
    writer.text = writer.gameObject.AddComponent<Text>();
    Frames(1);
  }

  /// <summary>
  /// Uses the object's name as the item name, puts it on the intractable layer and gives it the
  /// BoxCollider that Meet looks up; with a parent it is made under it.
  /// </summary>
  static T Item<T>(string name, GameObject parent = null) where T : Intractable, new() {
    var item = Make<T>(name, parent);
    item.IntractableItemName = name;
    item.gameObject.layer    = intractableLayer;
    item.gameObject.AddComponent<BoxCollider>();
    return item;
  }

  // The door wakes with its level, after its inspector values are set, as Unity loads it.
  static Door MakeDoor(DoorMovementWay movementWay = DoorMovementWay.Horizontal) {
    var level = new GameObject("Level");
    level.SetActive(false);
    var door = Item<Door>("CellDoor", level);
    door.Key            = "CellDoorKey";
    door.myMovementWay  = movementWay;
    door.openStateAngle = new Vector3(0, 90, 0);
    door.Speed          = 45;
    door.Direction      = new Vector3(0, 1, 0);
    door.MaxMovement    = 1;
    level.SetActive(true);
    return door;
  }

  void Meet(Component item, string message = "OnTriggerEnter") {
    // Trigger sends the message both ways, each side given the other's collider.
    EngineLoop.Trigger(message, detector.GetComponent<Collider>(), item.GetComponent<Collider>());
  }

  [Fact]
  public void DetectorNoticesWhatIsOnItsLayermask() {
    var  door  = MakeDoor();
    var  key   = Item<Key>("CellDoorKey");
    // lost starts as the door, so the Null assert after leaving shows that OnDoorLost fired and
    // carried no door.
    Door found = null, lost = door;
    detector.OnDoorFound += (sender, e) => found = e.door;
    detector.OnDoorLost  += (sender, e) => lost = e.door;

    Meet(door);
    Assert.Same(door.gameObject, player.CurrentIntractable);
    Assert.True(detector.DoorButton.activeSelf);
    Assert.Same(door, found);

    Meet(door, "OnTriggerExit");
    Assert.Null(player.CurrentIntractable);
    Assert.False(detector.DoorButton.activeSelf);
    Assert.Null(lost);

    Meet(key);
    Assert.Same(key.gameObject, player.CurrentIntractable);
    Assert.True(detector.PickItemButton.activeSelf);
    Meet(key, "OnTriggerExit");
    Assert.False(detector.PickItemButton.activeSelf);

    // Layer 3 has no bit in the mask 256, so the key is ignored and no button shows.
    key.gameObject.layer = 3;
    Meet(key);
    Assert.Null(player.CurrentIntractable);
    Assert.False(detector.PickItemButton.activeSelf);
  }

  [Fact]
  public void PickingUpAKeyOrABookHidesItAndAddsItsNameOnce() {
    var picked = 0;
    player.OnIntracted += info => picked++;

    // The third item is a second key with the first one's name: it is still hidden and sounded and
    // OnIntracted still counts it, but the inventory keeps the name once, so the list ends with
    // two names and the count with 3.
    foreach (Intractable item in new Intractable[] { Item<Key>("CellDoorKey"), Item<Book>("Diary"), Item<Key>("CellDoorKey") }) {
      // Cleared on each pass so the assert shows that this pick played the clip.
      soundManager.audioSource.clip = null;
      Meet(item);
      player.IntractWithIntractable();
      Assert.False(item.gameObject.activeSelf);
      Assert.Same(pickClip, soundManager.audioSource.clip);
    }

    Assert.Equal(new[] { "CellDoorKey", "Diary" }, player.InventryInfo.Inventry);
    Assert.Equal(3, picked);
  }

  [Fact]
  public void DoorOpensForItsKeyOverFramesAndClosesLockedWhenUsedAgain() {
    var door = MakeDoor();
    player.AddKey("CellDoorKey");
    Meet(door);

    player.IntractWithIntractable();
    Assert.Equal(DoorLockState.Unlocked, door.myLockedState);
    Assert.Same(doorClip, soundManager.audioSource.clip);
    // The test expects 4.5 degrees a frame: 19 frames give 85.5, and the 20th reaches the 90 of
    // openStateAngle and reports Open.
    Frames(19);
    Assert.Equal(DoorOpenState.Opening, door.myOpenState);
    // The collider is off while the door moves and is back on once it is open.
    Assert.False(door.GetComponent<BoxCollider>().enabled);
    Assert.Equal(85.5f, door.transform.eulerAngles.y, 3);
    Frames(1);
    Assert.Equal(DoorOpenState.Open, door.myOpenState);
    Assert.True(door.GetComponent<BoxCollider>().enabled);

    player.IntractWithIntractable();
    // The second press closes it over the same 20 frames and locks it again.
    Frames(20);
    Assert.Equal(DoorOpenState.Close, door.myOpenState);
    Assert.Equal(DoorLockState.Locked, door.myLockedState);
    Assert.Equal(0, door.transform.eulerAngles.y, 3);
  }

  [Fact]
  public void VerticalDoorSlidesByMaxMovementForTheMasterKey() {
    var door = MakeDoor(DoorMovementWay.Vertical);
    // MasterKey opens a door whose Key is CellDoorKey.
    player.AddKey("MasterKey");
    Meet(door);

    player.IntractWithIntractable();
    Frames(4);

    Assert.Equal(DoorOpenState.Open, door.myOpenState);
    Assert.Equal(1, door.transform.position.y, 5);
  }

  [Fact]
  public void VerticalDoorReversedMidwayStopsWhereItsFullMoveWouldEnd() {
    var door = MakeDoor(DoorMovementWay.Vertical);
    // Called directly, with no key or detector, so only the movement is under test.
    door.SwitchDoor();
    Frames(2);
    door.SwitchDoor();
    Frames(4);
    // Reversed after two frames, the door still rests exactly at the closed height 0, and a
    // reversal from open ends exactly at MaxMovement 1.
    Assert.Equal(DoorOpenState.Close, door.myOpenState);
    Assert.Equal(0, door.transform.position.y, 5);

    door.SwitchDoor();
    Frames(4);
    door.SwitchDoor();
    Frames(1);
    door.SwitchDoor();
    Frames(4);
    Assert.Equal(DoorOpenState.Open, door.myOpenState);
    Assert.Equal(1, door.transform.position.y, 5);
  }

  [Fact]
  public void DoorWithoutItsKeyStaysAndTheWriterSaysSo() {
    var door = MakeDoor();
    player.AddKey("OtherKey");
    Meet(door);

    player.IntractWithIntractable();
    Frames(1);

    Assert.Equal("Door Is Locked", writer.text.text);
    Assert.Equal(DoorLockState.Locked, door.myLockedState);
    Assert.Equal(DoorOpenState.Close, door.myOpenState);
    // The AudioSource starts with no clip, so null shows that no door sound played.
    Assert.Null(soundManager.audioSource.clip);
  }

  [Fact]
  public void OpenDoorMessageAndTestFlagSwitchTheDoorEvenWhileItMoves() {
    var door = MakeDoor();
    Meet(door);

    // The default RequireReceiver would only log an error if nothing received this; the assert
    // shows the door started opening.
    detector.SendMessage("OpenDoor");
    Frames(2);
    Assert.Equal(DoorOpenState.Opening, door.myOpenState);

    // Raised while the door is opening at 9 degrees: one frame later it is closing at 4.5, and the
    // next brings it to 0, closed and locked.
    door.test = true;
    Frames(1);
    Assert.Equal(DoorOpenState.Closing, door.myOpenState);
    Assert.Equal(4.5f, door.transform.eulerAngles.y, 3);
    Frames(1);
    Assert.Equal(DoorOpenState.Close, door.myOpenState);
    Assert.Equal(DoorLockState.Locked, door.myLockedState);
  }

  [Fact]
  public void ListedAiOnTheDoorsLayerSwitchesItOnEnteringAndLeaving() {
    var door = MakeDoor();
    // 1 << 9 is 512; the guard and the stranger are both on layer 9, but only the guard's name is
    // listed.
    door.layerOfDoor = 1 << 9;
    door.DoorOpenerAiNames.Add("Guard");
    var guard = Make<BoxCollider>("Guard");
    var stranger = Make<BoxCollider>("Stranger");
    guard.gameObject.layer = stranger.gameObject.layer = 9;

    // The other object's collider comes first, so the door receives it as the one entering.
    EngineLoop.Trigger("OnTriggerEnter", stranger, door.GetComponent<Collider>());
    Assert.Equal(DoorOpenState.Close, door.myOpenState);
    EngineLoop.Trigger("OnTriggerEnter", guard, door.GetComponent<Collider>());
    Assert.Equal(DoorOpenState.Opening, door.myOpenState);
    Frames(1);
    EngineLoop.Trigger("OnTriggerExit", guard, door.GetComponent<Collider>());
    Assert.Equal(DoorOpenState.Closing, door.myOpenState);

    // Layer 2 is outside 512, so entering again changes nothing while the door closes.
    guard.gameObject.layer = 2;
    EngineLoop.Trigger("OnTriggerEnter", guard, door.GetComponent<Collider>());
    Assert.Equal(DoorOpenState.Closing, door.myOpenState);
  }

  [Fact]
  public void LockAndUnlockTakeTheDoorsKeyOrTheMasterKeyOnly() {
    var door = MakeDoor();

    door.Unlock("OtherKey");
    Assert.Equal(DoorLockState.Locked, door.myLockedState);
    door.Unlock("CellDoorKey");
    Assert.Equal(DoorLockState.Unlocked, door.myLockedState);
    door.Lock("OtherKey");
    Assert.Equal(DoorLockState.Unlocked, door.myLockedState);
    // Lock refuses another key but takes MasterKey.
    door.Lock("MasterKey");
    Assert.Equal(DoorLockState.Locked, door.myLockedState);
  }

  [Fact]
  public void DamageBreaksAKinematicDoorOnceAndStopsItsMove() {
    var door = MakeDoor(DoorMovementWay.Vertical);
    door.GetComponent<BoxCollider>().center = new Vector3(0, 1, 0);
    var body = door.gameObject.AddComponent<Rigidbody>();
    body.isKinematic = true;
    door.SwitchDoor();
    Frames(1);

    door.TakeDamage(new Damage { value = 3 });
    // The second hit adds nothing: two pushes would double the expected velocity to 237.6.
    door.TakeDamage(new Damage { value = 3 });
    Frames(3);

    Assert.False(body.isKinematic);
    Assert.Equal(DoorOpenState.Broken, door.myOpenState);
    // 6000 at distance 1 of radius 100, for one 0.02 s step, straight up to the box's centre.
    Assert.Equal(118.8f, body.velocity.y, 3);
    // 0.25 is short of MaxMovement 1, so the door stays where the damage caught it.
    Assert.Equal(0.25f, door.transform.position.y, 5);
  }

  [Fact]
  public void SavedKeysReplaceTheLoadedOnesAndNoFileKeepsThem() {
    player.AddKey("CellDoorKey");
    player.Save();
    var other = Make<IntractablesManager>("OtherPlayer");
    other.AddKey("OtherKey");

    // Loading replaces OtherKey rather than adding to it.
    other.load();
    Assert.Equal(new[] { "CellDoorKey" }, other.InventryInfo.Inventry);
    Assert.Equal("{\"Inventry\":[\"CellDoorKey\"]}", File.ReadAllText(Path.Combine(saveFolder, "DoorKeyManager.dat")));

    // With the file gone, load leaves the keys in memory as they are.
    File.Delete(Path.Combine(saveFolder, "DoorKeyManager.dat"));
    player.AddKey("OtherKey");
    player.load();
    Assert.Equal(new[] { "CellDoorKey", "OtherKey" }, player.InventryInfo.Inventry);
  }
}
