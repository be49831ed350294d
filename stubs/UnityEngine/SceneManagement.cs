// Engine stand-in for UnityEngine.SceneManagement. Scenes are not written: a load destroys the objects
// that are not DontDestroyOnLoad and raises sceneLoaded, where the host builds the new scene's objects.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active = new Scene { name = "" };
        static readonly List<(string name, AsyncOperation op)> pending = new List<(string, AsyncOperation)>();
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() => active;

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { progress = 0.9f };
            pending.Add((sceneName, op));
            return op;
        }
        internal static void LoadScene(string sceneName) => Activate(sceneName);

        // At the frame after allowSceneActivation became true the scene is switched and the operation completes.
        internal static void ProcessPending()
        {
            foreach (var p in pending.ToArray())
            {
                if (!p.op.allowSceneActivation) continue;
                pending.Remove(p);
                Activate(p.name);
                p.op.progress = 1f;
                p.op.isDone = true;
            }
        }
        static void Activate(string name)
        {
            EngineHost.UnloadScene();
            active = new Scene { name = name };
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }
        /// <summary>Host: a new run starts with the first scene and no listeners.</summary>
        public static void Reset() { pending.Clear(); active = new Scene { name = "" }; sceneLoaded = null; }
    }
}
