// Stand-in for Unity's player loop, the stand-in's own class and not a Unity one: the host calls it
// to run frames, to say when two colliders meet (physics is not simulated) and to end the scene.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
  public static class EngineLoop {
    // One frame: Start for behaviours not yet started, Update, the coroutines, then Destroy.
    public static void RunFrame(float deltaTime) {
      Time.deltaTime = deltaTime;
      foreach (var b in Running()) {
        if (!b.started && Runs(b)) {
          b.started = true;
          b.Call("Start");
        }
      }
      foreach (var b in Running()) {
        if (Runs(b)) b.Call("Update");
      }
      foreach (var r in MonoBehaviour.routines.ToList()) {
        if (MonoBehaviour.routines.Contains(r) && !r.routine.MoveNext()) MonoBehaviour.routines.Remove(r);
      }
      EndFrame();
    }

    // Sends OnTriggerEnter, OnTriggerStay or OnTriggerExit to both objects, each given the other.
    public static void Trigger(string message, Collider a, Collider b) {
      a.SendMessage(message, b, SendMessageOptions.DontRequireReceiver);
      b.SendMessage(message, a, SendMessageOptions.DontRequireReceiver);
    }

    // Destroys every object, as when Unity unloads the scene.
    public static void Clear() {
      foreach (var c in Object.components) Object.Destroy(c.gameObject);
      EndFrame();
    }

    static List<MonoBehaviour> Running() {
      return Object.components.OfType<MonoBehaviour>().ToList();
    }

    static bool Runs(MonoBehaviour b) {
      return b && b.enabled && b.gameObject.activeInHierarchy;
    }

    static void EndFrame() {
      foreach (var obj in Object.doomed.ToList()) {
        if (obj.destroyed) continue;
        var wholeObject = obj is GameObject;
        foreach (var c in wholeObject ? ((GameObject) obj).Subtree() : new List<Component> { (Component) obj }) {
          if (c.gameObject.activeInHierarchy) c.Deactivate();
          c.destroyed = true;
          c.gameObject.parts.Remove(c);
          Object.components.Remove(c);
          if (wholeObject) c.gameObject.destroyed = true;
        }
      }
      Object.doomed.Clear();
    }
  }
}
