// Stand-in for UnityEngine.UI's Image and Text, with only the members the scripts call; nothing is
// drawn.
namespace UnityEngine.UI {
  public class Image : Behaviour {
    float fill = 1;

    public float fillAmount {
      get => fill;
      set => fill = Mathf.Clamp(value, 0, 1);
    }
  }

  public class Text : Behaviour {
    public string text;
  }
}
