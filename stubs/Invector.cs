// Stand-in for Invector's character: the health that vHealthItem reads and sets.
using UnityEngine;

namespace Invector {
  public class vCharacter : MonoBehaviour {
    public float currentHealth;
    public float maxHealth;
  }
}
