/*
 * Base for interactable objects: IntractWithIt sends OnIntractionWithIntractables first to the
 * item's object, where subclasses such as Door, Book and Key override the virtual handler, then to
 * the interactor's object, where IntractablesManager raises OnIntracted; each receives its own
 * IntractableInfo.
 */
using UnityEngine;

public class Intractable : MonoBehaviour {
  public string IntractableItemName;

  // Start is called before the first frame update
  private void Start() { }

// Update is called once per frame
  private void Update() { }

  public void IntractWithIt(GameObject _Intractor, GameObject _Intractable) {
    print(_Intractable.name);
    _Intractable.SendMessage("OnIntractionWithIntractables",
                             new IntractableInfo(_Intractor, _Intractable));
    _Intractor.SendMessage("OnIntractionWithIntractables",
                           new IntractableInfo(_Intractor, _Intractable));
  }

  public virtual void OnIntractionWithIntractables(IntractableInfo info) { }
}

public class IntractableInfo {
  public GameObject Intractor;
  public GameObject IntractableItem;

  public IntractableInfo(GameObject _Intractor, GameObject _Intractable) {
    Intractor        = _Intractor;
    IntractableItem = _Intractable;
  }
}
