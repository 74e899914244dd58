// Stand-in for UnityEngine's built-in components, with only the members the scripts call:
// Transform, RectTransform, Camera, Canvas, Collider, BoxCollider, Rigidbody, AudioSource, AudioClip.
// Nothing is rendered, simulated or heard.
using System;
using System.Linq;

namespace UnityEngine {
  public class Transform : Component {
    Transform  parentTransform;
    Vector3    localPosition;
    Quaternion localRotation = Quaternion.identity;

    public Transform parent {
      get => parentTransform;
      set => SetParent(value);
    }

    public Vector3 position {
      get => parent ? parent.position + parent.rotation * localPosition : localPosition;
      set => localPosition = parent ? Quaternion.Inverse(parent.rotation) * (value - parent.position) : value;
    }

    public Quaternion rotation {
      get => parent ? parent.rotation * localRotation : localRotation;
      set => localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value;
    }

    public Vector3 eulerAngles {
      get => rotation.eulerAngles;
      set => rotation = Quaternion.Euler(value);
    }

    // Keeps the world position and rotation.
    public void SetParent(Transform newParent) {
      var worldPosition = position;
      var worldRotation = rotation;
      parentTransform = newParent;
      position        = worldPosition;
      rotation        = worldRotation;
    }

    public void LookAt(Transform target) {
      rotation = Quaternion.LookRotation(target.position - position);
    }

    internal bool IsChildOf(Transform root) {
      for (var t = this; t is not null; t = t.parentTransform) {
        if (ReferenceEquals(t, root)) return true;
      }
      return false;
    }
  }

  public class RectTransform : Transform {
    public Vector2 sizeDelta;
  }

  public class Camera : Behaviour {
    public float fieldOfView = 60;
    public int   pixelWidth  = 1920;
    public int   pixelHeight = 1080;

    public static Camera main =>
      components.OfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.activeInHierarchy &&
                                                      c.gameObject.tag == "MainCamera");

    public Vector3 WorldToScreenPoint(Vector3 position) {
      var viewport = WorldToViewportPoint(position);
      return new Vector3(viewport.x * pixelWidth, viewport.y * pixelHeight, viewport.z);
    }

    // Perspective projection; z is the distance in front of the camera.
    public Vector3 WorldToViewportPoint(Vector3 position) {
      var local  = Quaternion.Inverse(transform.rotation) * (position - transform.position);
      var height = 2 * MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2) * local.z;
      var width  = height * pixelWidth / pixelHeight;
      return new Vector3(0.5f + local.x / width, 0.5f + local.y / height, local.z);
    }
  }

  public class Canvas : Behaviour { }

  public abstract class Collider : Component {
    public bool enabled = true;

    public abstract Bounds bounds { get; }
  }

  public class BoxCollider : Collider {
    public Vector3 center;
    public Vector3 size = new Vector3(1, 1, 1);

    // The box in world space; the stand-in does not widen it for a rotated object.
    public override Bounds bounds => new Bounds(transform.position + transform.rotation * center, size);
  }

  public class Rigidbody : Component {
    public bool    isKinematic;
    public Vector3 velocity;

    // A force pushing the body's centre away from the point for one 0.02 s physics step, falling off
    // to none at the radius; a body of mass 1, and a kinematic one does not move.
    public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius) {
      var collider = GetComponent<Collider>();
      var away     = (collider ? collider.bounds.center : transform.position) - explosionPosition;
      if (isKinematic || away.magnitude > explosionRadius) return;
      velocity += away.normalized * (explosionForce * (1 - away.magnitude / explosionRadius) * 0.02f);
    }
  }

  public class AudioSource : Behaviour {
    public AudioClip clip;

    // There is no sound device: playing is written to the log.
    public void Play() {
      Debug.Log("Playing " + (clip ? clip.name : "nothing"));
    }
  }

  public class AudioClip : Object { }
}
