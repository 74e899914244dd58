using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in holds one scene at a time, so tests run one by one.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds its scene anew, as Unity loads one, in a save folder of its own.
/// </summary>
public abstract class SceneTest : IDisposable {
  protected readonly string saveFolder = Path.Combine(Path.GetTempPath(), "UnityScriptsTests-" + Guid.NewGuid());

  protected SceneTest() {
    EngineLoop.Clear();
    Application.persistentDataPath = saveFolder;
  }

  public void Dispose() {
    if (Directory.Exists(saveFolder)) Directory.Delete(saveFolder, true);
  }

  protected static T Make<T>(string name, GameObject parent = null) where T : Component, new() {
    var gameObject = new GameObject(name);
    if (parent != null) gameObject.transform.SetParent(parent.transform);
    return gameObject.AddComponent<T>();
  }

  protected static void Frames(int count, float deltaTime = 0.1f) {
    for (var i = 0; i < count; i++) EngineLoop.RunFrame(deltaTime);
  }
}
