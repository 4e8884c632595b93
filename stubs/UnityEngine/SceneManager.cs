// Stand-in for the Unity engine's scene management: scenes are the host's builders, in build order.
using System;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        internal Scene(int buildIndex, string name)
        {
            this.buildIndex = buildIndex;
            this.name = name;
        }

        internal Scene(int buildIndex) : this(buildIndex, Engine.SceneName(buildIndex))
        {
        }

        public int buildIndex { get; }
        public string name { get; }
    }

    public static class SceneManager
    {
        /// <summary>Raised after a scene is built, before its objects wake.</summary>
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static int sceneCountInBuildSettings
        {
            get { return Engine.SceneCount; }
        }

        public static Scene GetActiveScene()
        {
            return new Scene(Engine.activeScene);
        }

        public static void LoadScene(string sceneName)
        {
            int index = Engine.SceneIndex(sceneName);
            if (index < 0)
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
            else
                Engine.RequestLoad(index);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= Engine.SceneCount)
                Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded because it is not in the build settings");
            else
                Engine.RequestLoad(sceneBuildIndex);
        }

        /// <summary>
        /// Null, with an error logged, for an index outside the build.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= Engine.SceneCount)
            {
                Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded because it is not in the build settings");
                return null;
            }
            return Engine.LoadAsync(sceneBuildIndex, mode);
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            // This stub unloads at once and returns an operation that is already done, with
            // progress 1. In Unity, an unload requested this way completes over later frames.
            Engine.Unload(Engine.SceneIndex(sceneName));
            AsyncOperation operation = new AsyncOperation(Engine.SceneIndex(sceneName), LoadSceneMode.Additive);
            operation.progress = 1f;
            operation.isDone = true;
            return operation;
        }

        internal static void Loaded(Scene scene, LoadSceneMode mode)
        {
            sceneLoaded?.Invoke(scene, mode);
        }
    }
}

namespace UnityEngine
{
    /// <summary>
    /// Progress reaches 0.9 a frame after the request; the scene then loads once
    /// allowSceneActivation is true, and isDone follows.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        internal readonly int scene;
        internal readonly SceneManagement.LoadSceneMode mode;

        internal AsyncOperation(int scene, SceneManagement.LoadSceneMode mode)
        {
            this.scene = scene;
            this.mode = mode;
        }

        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}
