// Stand-in for Unity's scene loading (no Unity on this machine): scenes are registered by the host with the code that builds them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AsyncOperation
    {
        internal int scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
        static int active = -1, pending = -1;
        static bool busy;

        public static Scene GetActiveScene() { return new Scene { name = active < 0 ? "" : scenes[active].name, buildIndex = active }; }
        public static void LoadScene(string sceneName) { LoadScene(Index(sceneName)); }
        // Within a frame the load happens at the frame's end, as in Unity; from the host at once.
        public static void LoadScene(int sceneBuildIndex)
        {
            if (EngineLoop.InFrame || busy) pending = sceneBuildIndex; else Load(sceneBuildIndex);
        }
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { scene = Index(sceneName) };
            loading.Add(op);
            return op;
        }

        static int Index(string name) { return scenes.FindIndex(s => s.name == name); }

        internal static void StepAsync()
        {
            foreach (var op in loading.ToArray())
            {
                // Progress rises by a fixed 0.1 a step, not by loading work as in Unity, and holds
                // at 0.9 until allowSceneActivation, as Unity's does.
                op.progress = Mathf.Min(0.9f, op.progress + 0.1f);
                if (op.progress >= 0.9f && op.allowSceneActivation) { loading.Remove(op); pending = op.scene; op.progress = 1; op.isDone = true; }
            }
        }

        internal static void LoadPending()
        {
            if (pending < 0) return;
            int s = pending; pending = -1;
            Load(s);
        }

        // Destroys every object not kept by DontDestroyOnLoad, then builds the scene.
        static void Load(int index)
        {
            if (index < 0 || index >= scenes.Count) { Debug.LogError("Scene " + index + " couldn't be loaded: it is not registered"); return; }
            busy = true;
            foreach (var go in EngineLoop.objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.keep) EngineLoop.DestroyNow(go);
            active = index;
            Time.timeSinceLevelLoad = 0;
            try { EngineLoop.Build(scenes[index].build); } finally { busy = false; }
        }

        internal static void Reset() { scenes.Clear(); loading.Clear(); active = pending = -1; busy = false; }
    }
}
