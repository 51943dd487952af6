// Stand-in for Unity's SceneManager, Scene and AsyncOperation: scenes are registered builders, loaded at the end of a frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>progress rises over a few frames to 0.9, then (allowSceneActivation) the scene loads: isDone, 1.</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        internal int frames;

        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
        static string active = "";
        static string pending;

        /// <summary>Stand-in: the builder makes the scene's objects (the engine wakes them after it returns).</summary>
        public static void Register(string name, Action build) { builders[name] = build; }

        public static Scene GetActiveScene() { return new Scene { name = active }; }

        /// <summary>At the end of the frame: every object not kept is destroyed, the scene is built and woken.</summary>
        public static void LoadScene(string sceneName) { pending = sceneName; }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { scene = sceneName };
            loading.Add(op);
            return op;
        }

        internal static void EndOfFrame()
        {
            foreach (var op in loading.ToArray())
            {
                op.frames++;
                op.progress = Math.Min(0.9f, op.frames * 0.3f);
                if (op.frames > 3 && op.allowSceneActivation && pending == null)
                {
                    loading.Remove(op);
                    Load(op.scene);
                    op.progress = 1f;
                    op.isDone = true;
                    return;
                }
            }
            if (pending != null)
            {
                var name = pending;
                pending = null;
                Load(name);
            }
        }

        static void Load(string name)
        {
            Action build;
            if (!builders.TryGetValue(name, out build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered.");
                return;
            }
            Engine.DestroyScene();
            active = name;
            Engine.Build(build);
        }

        internal static void Clear()
        {
            loading.Clear();
            pending = null;
            active = "";
        }
    }
}
