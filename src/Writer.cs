using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene-wide singleton, set in Awake; shows messages on its UI Text.
/// </summary>
public class Writer : MonoBehaviour {
  public static Writer instance;

  public Text text;

  private void Awake() {
    instance = this;
  }

  public void WriteThis(WriterContent writerContent) {
    text.text = writerContent.content;
  }
}
