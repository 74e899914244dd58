using UnityEngine;

public class Book : Intractable {
  // Start is called before the first frame update
  private void Start() { }

// Update is called once per frame
  private void Update() { }

  public override void OnIntractionWithIntractables(IntractableInfo info) {
    base.OnIntractionWithIntractables(info);

    // Hiding the book first takes it out of the world before its key is granted.
    gameObject.SetActive(false);

    if (SoundManager.instance) {
      SoundManager.instance.PlaySound(SoundId.OnItemPick);
    }

    // Adds the book's IntractableItemName as a key, so a book can unlock any door whose Key has
    // that name.
    info.Intractor.GetComponent<IntractablesManager>().AddKey(info.IntractableItem.GetComponent<Intractable>()
                                                                 .IntractableItemName);
  }
}
