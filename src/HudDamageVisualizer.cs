using UnityEngine;

/// <summary>
/// Empty component with no behaviour yet.
/// </summary>
public class HudDamageVisualizer : MonoBehaviour {
  // Start is called before the first frame update
  private void Start() { }

// Update is called once per frame
  private void Update() { }
}
