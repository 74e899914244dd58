// Stand-in for UnityEngine's static services and attributes, with only the members the scripts
// call: Time, Debug, JsonUtility, Application, SendMessageOptions, Header, Range, Space, Tooltip.
using System;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
  public static class Time {
    public static float deltaTime { get; internal set; }
  }

  public static class Debug {
    public static void Log(object message) {
      Console.WriteLine(message);
    }

    public static void LogError(object message) {
      Console.Error.WriteLine(message);
    }

    // There is no scene view to draw in.
    public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
  }

  // Public fields as JSON, as Unity writes them.
  public static class JsonUtility {
    static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

    public static string ToJson(object obj) {
      return JsonSerializer.Serialize(obj, obj.GetType(), options);
    }

    public static T FromJson<T>(string json) {
      return JsonSerializer.Deserialize<T>(json, options);
    }
  }

  public static class Application {
    static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                                          "UnityScripts");

    // A folder on this machine, made when asked for; the host may point it elsewhere.
    public static string persistentDataPath {
      get => Directory.CreateDirectory(dataPath).FullName;
      set => dataPath = value;
    }
  }

  public enum SendMessageOptions {
    RequireReceiver,
    DontRequireReceiver
  }

  // The inspector's attributes; nothing here reads them.
  [AttributeUsage(AttributeTargets.Field)]
  public class HeaderAttribute : Attribute {
    public HeaderAttribute(string header) { }
  }

  [AttributeUsage(AttributeTargets.Field)]
  public class RangeAttribute : Attribute {
    public RangeAttribute(float min, float max) { }
  }

  [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
  public class SpaceAttribute : Attribute { }

  [AttributeUsage(AttributeTargets.Field)]
  public class TooltipAttribute : Attribute {
    public TooltipAttribute(string tooltip) { }
  }
}
