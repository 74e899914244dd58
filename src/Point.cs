using UnityEngine;

/// <summary>
/// Base of points in the world; GPSPoint marks one the GPS can point at.
/// </summary>
public class Point : MonoBehaviour {
}
