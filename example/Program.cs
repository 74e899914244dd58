// Does Unity's part for one scene: builds its objects with their inspector values, runs frames
// through the stand-in's EngineLoop, sends the trigger messages and presses the buttons as the
// player walks to a locked door and its key. Every result comes from the scripts in src/.
using System;
using UnityEngine;
using UnityEngine.UI;

const int intractableLayer = 8;
// The first command-line argument picks the level, 1 when none is given; int.Parse throws on
// anything that is not a number, before any object exists.
var level = args.Length > 0 ? int.Parse(args[0]) : 1;

// Awake has already run inside Make, so the index is set after it; anything reading it later sees
// the argument's value.
Make<LevelManager>("LevelManager").currentLevelIndex = level;
var gamePlay = Make<GamePlay>("GamePlay");
for (var i = 0; i < 5; i++) {
  gamePlay.levels.Add(Inactive("Level" + i));
}

var player = Make<IntractablesManager>("Player");
player.gameObject.tag = "Player";
gamePlay.Player       = player.gameObject;
// Made a child of the player, so it is active only while the player is; its collider is the
// detector's side in every trigger call below.
var detector = Make<IntractablesDetector>("IntractablesDetector", player.gameObject);
var reach    = detector.gameObject.AddComponent<BoxCollider>();
// 1 << 8 is 256, the single bit for the layer given to the key and the door.
detector.Layermask      = 1 << intractableLayer;
detector.DoorButton     = Inactive("DoorButton");
detector.PickItemButton = Inactive("PickItemButton");

var soundManager = Make<SoundManager>("SoundManager");
soundManager.audioSource = soundManager.gameObject.AddComponent<AudioSource>();
foreach (var id in new[] { SoundId.OnItemPick, SoundId.Door }) {
  // Each clip is named after its id plus Clip, such as DoorClip, which is what Show prints as the
  // last sound.
  soundManager.sounds.Add(new Sound { id = id, clip = new AudioClip { name = id + "Clip" } });
}
var writer = Make<Writer>("Writer");
writer.text = writer.gameObject.AddComponent<Text>();

var key = Make<Key>("TunnelDoorKey");
key.IntractableItemName = "TunnelDoorKey";
key.gameObject.layer    = intractableLayer;
var keyCollider = key.gameObject.AddComponent<BoxCollider>();
var door        = Make<Door>("TunnelDoor");
door.Key              = "TunnelDoorKey";
door.openStateAngle   = new Vector3(0, 90, 0);
door.Speed            = 90;
door.gameObject.layer = intractableLayer;
var doorCollider = door.gameObject.AddComponent<BoxCollider>();

// This first frame calls Start on every active behaviour before the player does anything.
EngineLoop.RunFrame(0.1f);
Show($"Level {level} starts");
// Physics is not simulated, so coming into reach is announced by hand; the detector and the door
// each get the message with the other's collider.
EngineLoop.Trigger("OnTriggerEnter", reach, doorCollider);
Show("The door is in reach");
player.IntractWithIntractable();
Settle();
Show("The door button is pressed");
EngineLoop.Trigger("OnTriggerExit", reach, doorCollider);
EngineLoop.Trigger("OnTriggerEnter", reach, keyCollider);
Show("The key is in reach");
player.IntractWithIntractable();
EngineLoop.Trigger("OnTriggerExit", reach, keyCollider);
Show("The pick button is pressed");
EngineLoop.Trigger("OnTriggerEnter", reach, doorCollider);
// Pressing and settling repeat until the door reports Open, however many presses that takes.
while (door.myOpenState != DoorOpenState.Open) {
  player.IntractWithIntractable();
  Settle();
}
Show("The door is used");
player.Save();
Console.WriteLine("Keys saved to " + Application.persistentDataPath + "/DoorKeyManager.dat");

static T Make<T>(string name, GameObject parent = null) where T : Component, new() {
  var gameObject = new GameObject(name);
  if (parent != null) gameObject.transform.SetParent(parent.transform);
  return gameObject.AddComponent<T>();
}

static GameObject Inactive(string name) {
  var gameObject = new GameObject(name);
  gameObject.SetActive(false);
  return gameObject;
}

// Runs frames while the door moves.
void Settle() {
  // A do-while runs at least one frame, even when the door is already at rest.
  do {
    EngineLoop.RunFrame(0.1f);
  } while (door.myOpenState == DoorOpenState.Opening || door.myOpenState == DoorOpenState.Closing);
}

void Show(string step) {
  // Object's bool conversion treats null and destroyed alike, so either prints none.
  var item  = player.CurrentIntractable ? player.CurrentIntractable.name : "none";
  // The clip stays on the AudioSource after Play, so this shows the last sound played since the
  // start.
  var sound = soundManager.audioSource.clip ? soundManager.audioSource.clip.name : "none";
  Console.WriteLine($"== {step}: current item {item}; door button shown {detector.DoorButton.activeSelf}; " +
                    $"pick button shown {detector.PickItemButton.activeSelf}; keys [{string.Join(", ", player.InventryInfo.Inventry)}]; " +
                    $"writer \"{writer.text.text}\"; last sound {sound}; door {door.myLockedState}, {door.myOpenState}, " +
                    $"angle {door.transform.eulerAngles.y:0}");
}
