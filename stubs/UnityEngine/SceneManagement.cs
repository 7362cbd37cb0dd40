// Stand-in for the Unity engine's scene manager (UnityEngine.SceneManagement). A scene is its name; the host
// loads one by name and builds its objects itself. Objects live on across loads.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static Scene activeScene = new Scene { name = "" };

        public static event Action<Scene, Scene> activeSceneChanged;

        public static Scene GetActiveScene() => activeScene;

        public static void LoadScene(string sceneName)
        {
            Scene previous = activeScene;
            activeScene = new Scene { name = sceneName };
            activeSceneChanged?.Invoke(previous, activeScene);
        }

        internal static void Reset()
        {
            activeScene = new Scene { name = "" };
            activeSceneChanged = null;
        }
    }
}
