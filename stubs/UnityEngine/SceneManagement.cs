// Stand-in for the Unity engine's scene loading (SceneManager, Scene, AsyncOperation): a load
// destroys every object and lets the host build the new scene through sceneLoaded. Written for
// this project; not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Progress is 0, and 0.9 from the frame after it was asked for.</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal readonly string sceneName;
        readonly int frame = Engine.frame;

        public bool allowSceneActivation = true;
        public float progress { get { return Engine.frame > frame ? 0.9f : 0f; } }

        internal AsyncOperation(string sceneName)
        {
            this.sceneName = sceneName;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public struct Scene
    {
        public string name { get; internal set; }
        /// <summary>Numbered in the order the scenes are first loaded.</summary>
        public int buildIndex { get; internal set; }

        public GameObject[] GetRootGameObjects()
        {
            return Engine.objects.Where(go => go.transform.parent == null).ToArray();
        }
    }

    public static class SceneManager
    {
        internal static readonly List<string> names = new List<string>();
        static Scene active;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return active;
        }

        /// <summary>At the end of the frame, or at once outside a frame.</summary>
        public static void LoadScene(string sceneName)
        {
            if (Engine.inFrame)
                Engine.sceneToLoad = sceneName;
            else
                Load(sceneName);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation operation = new AsyncOperation(sceneName);
            Engine.operations.Add(operation);
            return operation;
        }

        internal static void Load(string sceneName)
        {
            Engine.Clear();
            if (!names.Contains(sceneName))
                names.Add(sceneName);
            active = new Scene { name = sceneName, buildIndex = names.IndexOf(sceneName) };
            if (sceneLoaded != null)
                sceneLoaded(active, LoadSceneMode.Single);
        }
    }
}
