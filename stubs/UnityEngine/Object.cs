// Stand-in for UnityEngine's object model: Object, GameObject, Component, Behaviour and
// MonoBehaviour, with only the members the scripts call. Unity is not on these machines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
  public class Object {
    // Every component in the scene, in creation order, and what Destroy removes at the frame's end.
    internal static readonly List<Component> components = new List<Component>();
    internal static readonly List<Object>    doomed     = new List<Object>();
    internal bool destroyed;

    public virtual string name { get; set; }

    public static implicit operator bool(Object obj) {
      return !ReferenceEquals(obj, null) && !obj.destroyed;
    }

    // A destroyed object equals null.
    public static bool operator ==(Object a, Object b) {
      if (!a || !b) return !a && !b;
      return ReferenceEquals(a, b);
    }

    public static bool operator !=(Object a, Object b) {
      return !(a == b);
    }

    public override bool Equals(object other) {
      return this == other as Object;
    }

    public override int GetHashCode() {
      return base.GetHashCode();
    }

    public static void Destroy(Object obj) {
      if (obj) doomed.Add(obj);
    }

    public static T[] FindObjectsOfType<T>() where T : Object {
      // Only components are searched, so FindObjectsOfType<GameObject>() gives an empty array in
      // this stub, unlike Unity, which returns the active GameObjects.
      return components.Where(c => c.gameObject.activeInHierarchy).OfType<T>().ToArray();
    }
  }

  public sealed class GameObject : Object {
    internal readonly List<Component> parts = new List<Component>();
    bool active = true;

    public int    layer;
    /// <summary>
    /// Any string is accepted here, unlike Unity, which throws when a tag that is not defined in
    /// the project is set.
    /// </summary>
    public string tag = "Untagged";

    // A RectTransform among the types becomes the object's transform, as for UI objects.
    public GameObject(string name, params Type[] types) {
      this.name = name;
      transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
      Attach(transform);
    }

    public Transform transform { get; }
    public bool activeSelf => active;
    public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public T AddComponent<T>() where T : Component, new() {
      var component = new T();
      FillDefaults(component);
      Attach(component);
      return component;
    }

    public T GetComponent<T>() {
      return parts.OfType<T>().FirstOrDefault();
    }

    public void SetActive(bool value) {
      var wasActive = Subtree().Where(c => c.gameObject.activeInHierarchy).ToList();
      active = value;
      foreach (var c in Subtree()) {
        if (c.gameObject.activeInHierarchy) c.Wake();
        else if (wasActive.Contains(c)) c.Deactivate();
      }
    }

    public void SendMessage(string methodName, object value = null,
                            SendMessageOptions options = SendMessageOptions.RequireReceiver) {
      Require(Receive(methodName, value), methodName, options);
    }

    public void SendMessageUpwards(string methodName, object value = null,
                                   SendMessageOptions options = SendMessageOptions.RequireReceiver) {
      var received = false;
      for (var t = transform; t != null; t = t.parent) received |= t.gameObject.Receive(methodName, value);
      Require(received, methodName, options);
    }

    bool Receive(string methodName, object value) {
      var received = false;
      if (activeInHierarchy) {
        foreach (var c in parts.ToList()) received |= c.Call(methodName, value);
      }
      return received;
    }

    void Require(bool received, string methodName, SendMessageOptions options) {
      if (!received && options == SendMessageOptions.RequireReceiver) {
        Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
      }
    }

    void Attach(Component component) {
      component.gameObject = this;
      parts.Add(component);
      components.Add(component);
      component.Wake();
    }

    // This object's components and its children's.
    internal List<Component> Subtree() {
      return components.Where(c => c.transform.IsChildOf(transform)).ToList();
    }

    // As Unity's serializer does for scene objects: null public lists and [Serializable] class
    // fields get empty instances, nested ones too.
    static void FillDefaults(object target) {
      foreach (var field in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
        var type = field.FieldType;
        var isList = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
        var isSerializable = type.IsClass && type != typeof(string) && !typeof(Object).IsAssignableFrom(type) &&
                             type.IsDefined(typeof(SerializableAttribute), false);
        if (!isList && !isSerializable) continue;
        if (field.GetValue(target) == null) field.SetValue(target, Activator.CreateInstance(type));
        if (!isList) FillDefaults(field.GetValue(target));
      }
    }
  }

  public class Component : Object {
    public GameObject gameObject { get; internal set; }
    public Transform  transform => gameObject.transform;

    public override string name {
      get => gameObject.name;
      set => gameObject.name = value;
    }

    public T GetComponent<T>() {
      return gameObject.GetComponent<T>();
    }

    public T GetComponentInParent<T>() {
      for (var t = transform; t != null; t = t.parent) {
        var component = t.gameObject.GetComponent<T>();
        if (component != null) return component;
      }
      return default;
    }

    public void SendMessage(string methodName, object value = null,
                            SendMessageOptions options = SendMessageOptions.RequireReceiver) {
      gameObject.SendMessage(methodName, value, options);
    }

    public void SendMessageUpwards(string methodName, object value = null,
                                   SendMessageOptions options = SendMessageOptions.RequireReceiver) {
      gameObject.SendMessageUpwards(methodName, value, options);
    }

    internal virtual void Wake() { }

    internal virtual void Deactivate() { }

    // Calls the method of that name, public or not, declared in the class or a base class, as
    // Unity's messages do; the value goes to a method with one parameter.
    internal bool Call(string methodName, object value = null) {
      for (var type = GetType(); type != typeof(Component); type = type.BaseType) {
        var flags  = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        var method = type.GetMethods(flags).FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
        if (method == null) continue;
        var args = method.GetParameters().Length == 0 ? null : new[] { value };
        method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        return true;
      }
      return false;
    }
  }

  public class Behaviour : Component {
    bool isEnabled = true;

    public bool enabled {
      get => isEnabled;
      set {
        var disabling = isEnabled && !value && gameObject.activeInHierarchy;
        isEnabled = value;
        // Only OnDisable is sent; enabling again sends no OnEnable in this stub, unlike Unity.
        if (disabling) Call("OnDisable");
      }
    }
  }

  public class MonoBehaviour : Behaviour {
    // Running coroutines, in the order they started.
    internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> routines =
      new List<(MonoBehaviour owner, IEnumerator routine)>();
    internal bool awoken, started;

    // Runs to the first yield now; EngineLoop resumes it once a frame.
    public void StartCoroutine(IEnumerator routine) {
      // The coroutine starts even on an inactive object, unlike Unity, which refuses with an error
      // there; and nothing is returned, where Unity returns a Coroutine.
      if (routine.MoveNext()) routines.Add((this, routine));
    }

    public void StopAllCoroutines() {
      routines.RemoveAll(r => ReferenceEquals(r.owner, this));
    }

    public static void print(object message) {
      Debug.Log(message);
    }

    internal override void Wake() {
      if (awoken || !gameObject.activeInHierarchy) return;
      awoken = true;
      // Only Awake is sent on first activation; Unity also sends OnEnable at that point.
      Call("Awake");
    }

    internal override void Deactivate() {
      if (enabled) Call("OnDisable");
      StopAllCoroutines();
    }
  }
}
