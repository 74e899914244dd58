using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Trailing bar that drains toward the new value at speed per second instead of jumping to it.
/// </summary>
public class HUDSlowlyVisualizer : HUD {
  public bool  Decreasing;
  public float endValue;

  public float speed;

  // Start is called before the first frame update
  private void Start() {
    fill = GetComponent<Image>();
  }

  /// <summary>
  /// Stopping the coroutine ends the drain, so the next update starts a new one.
  /// </summary>
  private void OnDisable() {
    StopAllCoroutines();
    Decreasing = false;
  }

  public override void UpdateHud(HUDINFO hudInfo) {
    CurrentHealth = hudInfo.CurrentHealth;
    MaxHealth     = hudInfo.MaxHealth;

    // Example: 30 of 120 health gives endValue 0.25.
    endValue = CurrentHealth / MaxHealth;

    // Only one drain runs at a time; later calls just lower endValue, and the running loop follows
    // it.
    if (Decreasing == false && gameObject.activeSelf) StartCoroutine(DecreaseHealthCoroutine());
  }

  private IEnumerator DecreaseHealthCoroutine() {
    Decreasing = true;
    while (fill.fillAmount > endValue) {
      yield return null;
      // The drain can overshoot endValue by up to one frame's step.
      fill.fillAmount -= Time.deltaTime * speed;
    }

    // An emptied bar hides itself, which also stops this coroutine.
    if (fill.fillAmount <= 0.01f) {
      gameObject.SetActive(false);
    }

    Decreasing = false;
  }
}
