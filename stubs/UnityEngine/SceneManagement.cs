// Stand-in for Unity's engine: UnityEngine.SceneManagement over the scene builders that the host
// registers, and the UnityEngine.U2D namespace, which ETCZoom.cs imports and uses nothing of.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        // Switches at the end of the frame.
        public static void LoadScene(string sceneName)
        {
            EngineHost.LoadScene(sceneName, null);
        }

        // Progress stops at 0.9 until allowSceneActivation is true; a scene not in the build never finishes.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            EngineHost.LoadScene(sceneName, op);
            return op;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = EngineHost.activeScene };
        }
    }
}

namespace UnityEngine.U2D
{
    // A namespace needs a type to exist.
    internal static class Placeholder
    {
    }
}
