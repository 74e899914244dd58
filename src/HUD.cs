/*
 * Base for health bars, holding health values and a fill image; UpdateHud does nothing until a
 * subclass overrides it, and HUDINFO carries current and maximum health.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUD : MonoBehaviour {
  public float MaxHealth;

  public float CurrentHealth;

  public Image fill;

  public virtual void UpdateHud(HUDINFO hudInfo) { }
}

public class HUDINFO {
  public float CurrentHealth;
  public float MaxHealth;

  public HUDINFO(float _currentHealth, float MaxHealth) {
    CurrentHealth   = _currentHealth;
    this.MaxHealth = MaxHealth;
  }

  public HUDINFO(HUDINFO hudinfo) {
    CurrentHealth   = hudinfo.CurrentHealth;
    MaxHealth = hudinfo.MaxHealth;
  }
}
