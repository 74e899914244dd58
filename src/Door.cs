/*
 * Interactable door that either rotates between two Euler angles or slides a set distance along a
 * direction, animated by one coroutine at a time. SwitchDoor is reached from a player interaction
 * that passes the key check, from named objects on chosen layers entering or leaving the trigger,
 * and from the test flag. The running coroutine sets myOpenState and quits as soon as another call
 * changes it, so a new call reverses the door mid-move. Finishing a close relocks the door, and
 * TakeDamage turns it into a physics body marked Broken.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Door : Intractable {
  /// <summary>
  /// Layers whose colliders may switch the door automatically; bit n of the mask stands for layer
  /// n.
  /// </summary>
  public LayerMask layerOfDoor;

  /// <summary>
  /// Exact GameObject names that, on a matching layer, switch the door on entering the trigger and
  /// again on leaving it.
  /// </summary>
  public List<string> DoorOpenerAiNames;

  public string stringOnLock = "Door Is Locked";

  /// <summary>
  /// Inventory entry that opens this door; "MasterKey" also passes the key check here and in Lock
  /// and Unlock.
  /// </summary>
  public string Key;

  public DoorLockState myLockedState;
  public DoorOpenState myOpenState;

  public DoorMovementWay myMovementWay;

  /// <summary>
  /// Direction is local: it is rotated by the door's current rotation before every vertical step.
  /// </summary>
  [Header("vertical")] public Vector3 Direction;
  public float                        MaxMovement;
  Vector3                             startPosition;

  [Range(0.1f, 0.7f)]
  public float VerticalSpeed = 0.25f;

  [Space] [Header("Horizontal")]
  public Vector3       openStateAngle;
  public Vector3       CloseStateAngle;
  Quaternion           targetRotation;
  /// <summary>
  /// Degrees per second for rotating doors, since each frame turns Speed times deltaTime.
  /// </summary>
  public int           Speed = 5;
  [Space] public bool  test;

  Rigidbody rb;

  private void Awake() {
    // A vertical move is measured from where a full move before it would start: the open position
    // above a closed door, or the closed position below an open one.
    var fullMove  = transform.rotation * Direction * MaxMovement;
    startPosition = myOpenState == DoorOpenState.Close ? transform.position + fullMove : transform.position - fullMove;
  }

// Update is called once per frame
  private void Update() {
    // Inspector toggle: it runs one SwitchDoor and clears itself so that it fires only once.
    if (test) {
      test = false;
      SwitchDoor();
    }
  }

  public override void OnIntractionWithIntractables(IntractableInfo info) {
    base.OnIntractionWithIntractables(info);

    // The key is read from the interacted item's Door, and either that key or MasterKey in the
    // interactor's inventory lets it switch.
    if (info.Intractor.GetComponent<IntractablesManager>().InventryInfo.Inventry
           .Contains(info.IntractableItem.GetComponent<Door>().Key) ||
        info.Intractor.GetComponent<IntractablesManager>().InventryInfo.Inventry.Contains("MasterKey")) {
      info.IntractableItem.GetComponent<Door>().SwitchDoor();
    }
    else {
      Writer.instance.WriteThis(new WriterContent(stringOnLock, "DoorIsLocked"));
    }
  }


  private void OnTriggerEnter(Collider col) {
    // The shift gives the bit for the collider's layer, e.g. layer 8 gives 256, which must be set
    // in the mask.
    if (((1 << col.gameObject.layer) & layerOfDoor) != 0) {
      if (DoorOpenerAiNames.Contains(col.gameObject.name)) {
        SwitchDoor();
        print(col.name + "enter");
      }
    }
  }

  private void OnTriggerExit(Collider col) {
    if (((1 << col.gameObject.layer) & layerOfDoor) != 0) {
      if (DoorOpenerAiNames.Contains(col.gameObject.name)) {
        SwitchDoor();
        print(col.name + "exit");
      }
    }
  }

  public void switchLockState() {
    if (myLockedState == DoorLockState.Locked) {
      myLockedState = DoorLockState.Unlocked;
    }
  }

  public void switchopenState() {
    if (myLockedState == DoorLockState.Locked) {
      return;
    }

    // A door still moving is reversed; Broken or any other state matches no branch and nothing
    // happens.
    if (myOpenState == DoorOpenState.Closing) {
      Open();
    }
    else if (myOpenState == DoorOpenState.Opening) {
      Close();
    }
    else if (myOpenState == DoorOpenState.Close) {
      Open();
    }
    else if (myOpenState == DoorOpenState.Open) {
      Close();
    }
  }

  public void Unlock(string _key) {
    if (myLockedState == DoorLockState.Unlocked) {
      return;
    }

    if (Key == _key || _key == "MasterKey") {
      myLockedState = DoorLockState.Unlocked;
    }
  }

  public void Lock(string _key) {
    if (myLockedState == DoorLockState.Locked) {
      return;
    }

    if (Key == _key || _key == "MasterKey") {
      myLockedState = DoorLockState.Locked;
    }
  }

  public void SwitchDoor() {
    // Unlocking first means the locked guard in switchopenState does not stop this call, so the
    // key check is left to callers such as the interaction handler.
    switchLockState();
    switchopenState();

    if (SoundManager.instance) {
      SoundManager.instance.PlaySound(SoundId.Door);
    }
  }

  public void Open() {
    targetRotation = Quaternion.Euler(openStateAngle);
    StartCoroutine(Opening());
  }

  IEnumerator Opening() {
    // The collider stays off while moving and comes back on only when a loop finishes; a loop cut
    // short by a reversal leaves that to the coroutine that replaced it.
    GetComponent<BoxCollider>().enabled = false;
    myOpenState                         = DoorOpenState.Opening;

    switch (myMovementWay) {
      case DoorMovementWay.Horizontal:
        while (transform.rotation != targetRotation) {
          yield return null;
          // Yielding before the state check lets a newer Close, which sets Closing, end this loop
          // on its next frame.
          if (myOpenState != DoorOpenState.Opening) {
            yield break;
          }

          float step = Speed * Time.deltaTime;
          transform.rotation = Quaternion.RotateTowards(transform.rotation, targetRotation, step);
        }

        break;
      case DoorMovementWay.Vertical:
        // Measured from the closed position, so a door reversed while closing stops fully open.
        startPosition -= transform.rotation * Direction * MaxMovement;
        while (Vector3.Distance(startPosition, transform.position) < MaxMovement) {
          yield return null;
          if (myOpenState != DoorOpenState.Opening) {
            yield break;
          }

          // Steps are per frame, not per second: with MaxMovement 3 and VerticalSpeed 0.25 the
          // move takes 12 frames, and a speed that does not divide the distance ends past it.
          transform.position += transform.rotation * Direction * VerticalSpeed;
        }

        break;
    }

    GetComponent<BoxCollider>().enabled = true;
    myOpenState                         = DoorOpenState.Open;
  }

  public void Close() {
    targetRotation = Quaternion.Euler(CloseStateAngle);
    StartCoroutine(Closing());
  }

  IEnumerator Closing() {
    GetComponent<BoxCollider>().enabled = false;
    myOpenState                         = DoorOpenState.Closing;

    switch (myMovementWay) {
      case DoorMovementWay.Horizontal:
        while (transform.rotation != targetRotation) {
          yield return null;
          if (myOpenState != DoorOpenState.Closing) {
            yield break;
          }

          float step = Speed * Time.deltaTime;
          transform.rotation = Quaternion.RotateTowards(transform.rotation, targetRotation, step);
        }

        break;
      case DoorMovementWay.Vertical:
        // The distance is measured from the open position, so a door reversed while opening stops
        // where it was closed.
        startPosition += transform.rotation * Direction * MaxMovement;
        while (Vector3.Distance(startPosition, transform.position) < MaxMovement) {
          yield return null;
          if (myOpenState != DoorOpenState.Closing) {
            yield break;
          }

          transform.position -= transform.rotation * Direction * VerticalSpeed;
        }

        break;
    }

    GetComponent<BoxCollider>().enabled = true;
    myOpenState                         = DoorOpenState.Close;
    // Every finished close relocks, so switchLockState or Unlock must run before switchopenState
    // can open it again.
    myLockedState                       = DoorLockState.Locked;
  }

  public void Reset() { }

  public void TakeDamage(Damage damage) {
    rb = GetComponent<Rigidbody>();

    // Only a kinematic body reacts, so a later hit finds it non-kinematic and does nothing.
    if (rb && rb.isKinematic) {
      print("TakeDamage");
      rb.isKinematic = false;
      // The movement loop that Broken stops would have turned the collider back on.
      GetComponent<BoxCollider>().enabled = true;
      // Force scales with damage, e.g. a value of 1 pushes with 2000 from the door's own position
      // within radius 100.
      rb.AddExplosionForce(damage.value * 2000, transform.position, 100);
      // Broken makes any running loop exit and switchopenState ignore later switches.
      myOpenState = DoorOpenState.Broken;
    }
  }
}
