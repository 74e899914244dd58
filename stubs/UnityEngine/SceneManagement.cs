// Stand-in for the UnityEngine.SceneManagement namespace, which Door.cs names and no script calls.
namespace UnityEngine.SceneManagement {
  public static class SceneManager { }
}
