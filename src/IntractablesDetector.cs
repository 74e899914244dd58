using UnityEngine;

/// <summary>
/// logik for detecting intractables and give then to intractionmanger
/// </summary>
public class IntractablesDetector : MonoBehaviour {
  #region Delgates

  /// <summary>
  /// Signature used by the door found and lost events.
  /// </summary>
  public delegate void DoorDetectionCallBacks(MonoBehaviour Sender, DoorDetectionEventArgs e);

  #endregion

  public GameObject         DoorButton;
  public GameObject         PickItemButton;
  public IntractablesManager intractablesManager;
  public Door               CurrentDoor;
  public LayerMask          Layermask;

  // Start is called before the first frame update
  private void Start() {
    intractablesManager=GetComponentInParent<IntractablesManager>();
  }

  void OpenDoor() {
    if (CurrentDoor) {
      CurrentDoor.SwitchDoor();
    }
  }


  /// <summary>
  /// check if the player have detect a intractable
  /// and send it to the intractionmanger
  /// </summary>
  /// <param name="col"></param>
  private void OnTriggerEnter(Collider col) {
    // Only colliders on layers in Layermask are considered.
    if (((1 << col.gameObject.layer) & Layermask) != 0) {
      if (col.GetComponent<Door>()) {
        CurrentDoor = col.GetComponent<Door>();
        DoorDetectionEventArgs d = new DoorDetectionEventArgs();
        d.door = CurrentDoor;
        if (OnDoorFound != null) {
          OnDoorFound(this, d);
        }
      }

      if (col.GetComponent<Intractable>()) {
        // The most recent collider entered becomes the current item; OnTriggerStay keeps updating
        // it without checking the layer.
        intractablesManager.CurrentIntractable = col.gameObject;
        if (col.GetComponent<Door>() && DoorButton) {
          DoorButton.SetActive(true);
        }

        if (col.GetComponent<Book>() ||
            col.GetComponent<Key>()) {
          if (PickItemButton) {
            PickItemButton.SetActive(true);
          }
        }
      }
    }
  }

  private void OnTriggerStay(Collider col) {
    if (col.GetComponent<Intractable>()) {
      intractablesManager.CurrentIntractable = col.gameObject;
    }
  }

  /// <summary>
  /// if the player is going away from a intractable
  /// unselct it
  ///set ui buttons to false
  /// </summary>
  /// <param name="col"></param>
  private void OnTriggerExit(Collider col) {
    // Any exit clears the current item, even if another item is still in range.
    if (intractablesManager) {
      intractablesManager.CurrentIntractable = null;

      if (col.GetComponent<Door>() && DoorButton) {
        DoorButton.SetActive(false);
      }

      if (col.GetComponent<Book>() ||
          col.GetComponent<Key>()) {
        if (PickItemButton) {
          PickItemButton.SetActive(false);
        }
      }
    }

    // Losing a door always raises OnDoorLost with a null door.
    if (col.GetComponent<Door>()) {
      CurrentDoor = null;
      DoorDetectionEventArgs d = new DoorDetectionEventArgs();
      d.door = null;
      if (OnDoorLost != null) {
        OnDoorLost(this, d);
      }
    }
  }

  public event DoorDetectionCallBacks OnDoorFound;
  public event DoorDetectionCallBacks OnDoorLost;
}

public class DoorDetectionEventArgs : System.EventArgs {
  public Door door;
}
