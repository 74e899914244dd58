/*
 * Sets the fill to current over maximum health at once, sends EnemyDied up the hierarchy when it
 * falls below one percent, and passes the same info to an optional slow bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDVisualizer : HUD {
  public HUDSlowlyVisualizer slowHUD;

  // Start is called before the first frame update
  private void Start() {
    fill = GetComponent<Image>();
  }

  public override void UpdateHud(HUDINFO hudInfo) {
    CurrentHealth = hudInfo.CurrentHealth;
    MaxHealth     = hudInfo.MaxHealth;

    fill.fillAmount = CurrentHealth / MaxHealth;

    if (fill.fillAmount < 0.01f) {
      SendMessageUpwards("EnemyDied");
    }

    if (slowHUD) {
      slowHUD.UpdateHud(hudInfo);
    }
  }


  private void OnDisable() {
    StopAllCoroutines();
  }
}
