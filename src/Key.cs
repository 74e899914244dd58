using UnityEngine;

public class Key : Intractable {
  // Start is called before the first frame update
  private void Start() { }

// Update is called once per frame
  private void Update() { }

  public override void OnIntractionWithIntractables(IntractableInfo info) {
    base.OnIntractionWithIntractables(info);

    // The pickup disappears before its key is added to the interactor's inventory.
    gameObject.SetActive(false);
    if (SoundManager.instance) {
      SoundManager.instance.PlaySound(SoundId.OnItemPick);
    }
    info.Intractor.GetComponent<IntractablesManager>().AddKey(info.IntractableItem.GetComponent<Intractable>()
                                                                 .IntractableItemName);
  }
}
