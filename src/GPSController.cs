/*
 * Keeps one GPS target for the indicator: when none is set it picks the first enabled GPSPoint
 * found in the scene other than Player, and drops the target once its object is deactivated or its
 * component disabled, as GPSPoint.EnemyDied does, so the next frame searches again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GPSController : MonoBehaviour {
  public GPSPoint Player;
  public GPSPoint Target;
  public GPSShowSequance ShowSequance;

  public List<GPSPoint> currentlyActivePoints;


  // Start is called before the first frame update
  private void Start() { }

// Update is called once per frame
  private void Update() {
    if (Target == null) {
      Target = FindNextTarget();
    }

    if (Target == null) return;

    if (Target && !Target.gameObject.activeSelf) {
      Target = null;
    }

    if (Target) {
      if (!Target.enabled) {
        Target = null;
      }
    }
  }

  private GPSPoint FindNextTarget() {
    if (Player == null) return null;

    currentlyActivePoints = new List<GPSPoint>();
    currentlyActivePoints.AddRange(FindObjectsOfType<GPSPoint>());
    if (currentlyActivePoints.Count == 0) return null;

    if (currentlyActivePoints.Contains(Player)) {
      currentlyActivePoints.Remove(Player);
    }

    if (currentlyActivePoints.Count == 0) return null;

    return currentlyActivePoints.Find(obj => obj.enabled);
  }
}
