using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// manage all intractions and send them to the right object and intractable
/// </summary>
public class IntractablesManager : MonoBehaviour {
  #region Delegates

  public delegate void OnIntractionDelegate(IntractableInfo info);

  #endregion
  public event OnIntractionDelegate OnIntracted;

  public bool        localPlayer;
  public GameObject CurrentIntractable;

  /// <summary>
  /// Inventry is not set here; it must be filled in by serialization before AddKey is called, or
  /// AddKey throws.
  /// </summary>
  public InventryInfo InventryInfo = new InventryInfo();

  public void AddKey(string _key) {
    // Duplicate keys are ignored.
    if (InventryInfo.Inventry.Contains(_key)) return;
    InventryInfo.Inventry.Add(_key);
  }

  // Start is called before the first frame update
  private void Start() { }

  private void OnDisable() { }

  #region Save

  public void Save() {
    var json = JsonUtility.ToJson(InventryInfo);
    // Saves the key list as JSON under persistentDataPath and overwrites any earlier save.
    File.WriteAllText(Application.persistentDataPath + "/DoorKeyManager.dat", json);
  }

  /// <summary>
  ///   load the saved keys(inventry items)
  /// </summary>
  public void load() {
    if (File.Exists(Application.persistentDataPath + "/DoorKeyManager.dat")) {
      var json = File.ReadAllText(Application.persistentDataPath + "/DoorKeyManager.dat");
      var load = JsonUtility.FromJson<InventryInfo>(json);
      // A missing file leaves the current keys unchanged; a loaded list replaces them, it is not
      // merged.
      if (load != null) {
        InventryInfo.Inventry = load.Inventry;
      }
    }
  }

  #endregion

  public void OnIntractionWithIntractables(IntractableInfo info) {
    print("OnIntractionWithIntractables");
    if (OnIntracted != null) {
      OnIntracted(info);
    }
  }

  /// <summary>
  ///   call intractwithit function from intractible object
  /// </summary>
  public void IntractWithIntractable() {
    if (CurrentIntractable) {
      // The current item must carry an Intractable component, or this throws.
      CurrentIntractable.GetComponent<Intractable>().IntractWithIt(gameObject, CurrentIntractable);
    }
  }
}

[System.Serializable]
public class InventryInfo {
  public List<string> Inventry;
}
