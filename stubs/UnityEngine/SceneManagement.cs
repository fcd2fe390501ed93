// Stand-in for Unity's scene manager (UnityEngine.SceneManagement): loads at the end of the frame by
// asking the host to build the named scene; not the Unity engine.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };

        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;

        public static void LoadScene(int sceneBuildIndex) => LoadScene(Engine.Scenes[sceneBuildIndex]);

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { scene = sceneName };
            Engine.loads.Add(op);
            return op;
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadSceneAsync(Engine.Scenes[sceneBuildIndex]);
    }
}

namespace UnityEngine
{
    /// <summary>A scene load in the background: progress rises to 0.9 a frame at a time, then waits for allowSceneActivation.</summary>
    public class AsyncOperation
    {
        internal string scene;
        public float progress;
        public bool isDone;
        public bool allowSceneActivation = true;

        internal void Advance()
        {
            if (progress < 0.9f) progress = progress < 0.45f ? 0.45f : 0.9f;
            else if (allowSceneActivation)
            {
                isDone = true;
                progress = 1;
                Engine.loads.Remove(this);
                SceneManagement.SceneManager.LoadScene(scene);
            }
        }
    }
}
