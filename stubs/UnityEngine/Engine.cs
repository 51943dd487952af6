// Stand-in for Unity's player loop (stand-in only): frames, waking, messages by name, end-of-frame destroys and scene loads.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Unscaled seconds per frame.</summary>
        public static float FrameTime = 1f / 30;

        /// <summary>Raised once a frame after Update and coroutines, before LateUpdate.</summary>
        public static event Action TweenUpdate;

        /// <summary>Raised by Reset, after every object is gone.</summary>
        public static event Action Resetting;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<GameObject> pendingWake = new List<GameObject>();
        internal static bool building;

        /// <summary>One frame: time, input edges, Start, triggers, Update, coroutines and Invokes,
        /// agents, tweens, LateUpdate, then pending destroys and a pending scene load.</summary>
        public static void Frame()
        {
            Time.Advance(FrameTime);
            Input.BeginFrame();
            StartPhase();
            Physics.Step();
            foreach (var mb in Behaviours())
                if (mb.started && mb.enabledSent && !mb.destroyed)
                    Send(mb, "Update");
            Scheduler.Step();
            AI.NavMeshAgent.StepAll();
            TweenUpdate?.Invoke();
            foreach (var mb in Behaviours())
                if (mb.started && mb.enabledSent && !mb.destroyed)
                    Send(mb, "LateUpdate");
            ProcessDestroys();
            SceneManager.EndOfFrame();
            ProcessDestroys();
        }

        /// <summary>Runs frames until that much unscaled time has passed.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
            for (int i = 0; i < frames; i++)
                Frame();
        }

        /// <summary>Destroys every object at once (no messages), clears scene loads, coroutines,
        /// invokes, Time and Input, then raises Resetting. Scene registrations stay.</summary>
        public static void Reset()
        {
            foreach (var go in objects)
            {
                go.destroyed = true;
                foreach (var c in go.components)
                    c.destroyed = true;
            }
            objects.Clear();
            pendingDestroy.Clear();
            pendingWake.Clear();
            building = false;
            Scheduler.Clear();
            SceneManager.Clear();
            Physics.Clear();
            Time.Clear();
            Input.Clear();
            Resetting?.Invoke();
        }

        /// <summary>Marks go's hierarchy as an asset: never woken, no Update, not found, kept by
        /// scene loads; Instantiate copies it into the scene.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            go.asset = true;
            foreach (var mb in go.GetComponentsInChildren<MonoBehaviour>(true))
            {
                mb.enabledSent = false;
                Scheduler.StopAll(mb);
            }
            return go;
        }

        /// <summary>Sends the message to every active, enabled behaviour of the scene.</summary>
        public static void Broadcast(string message, object arg = null)
        {
            foreach (var mb in Behaviours())
                if (mb.enabledSent && !mb.destroyed)
                    Send(mb, message, arg);
        }

        /// <summary>OnApplicationQuit to every woken behaviour on an active object, then PlayerPrefs.Save().</summary>
        public static void Quit()
        {
            foreach (var mb in Behaviours())
                if (mb.awoken && !mb.destroyed && mb.gameObject.activeInHierarchy)
                    Send(mb, "OnApplicationQuit");
            PlayerPrefs.Save();
        }

        // --- objects ---

        /// <summary>Every MonoBehaviour, objects in creation order, each object's in component order.</summary>
        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in objects)
                foreach (var c in go.components)
                    if (c is MonoBehaviour mb)
                        list.Add(mb);
            return list;
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
            if (building)
            {
                go.pending = true;
                pendingWake.Add(go);
            }
        }

        /// <summary>After a scene build: Awake then OnEnable per behaviour, objects in creation order.</summary>
        internal static void WakePending()
        {
            var list = pendingWake.ToArray();
            pendingWake.Clear();
            foreach (var go in list)
                go.pending = false;
            foreach (var go in list)
                RefreshObject(go);
        }

        internal static void RefreshTree(GameObject root)
        {
            if (root.pending)
                return;
            var list = new List<GameObject>();
            Collect(root, list);
            foreach (var go in list)
                RefreshObject(go);
        }

        static void Collect(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (var child in go.transform.children)
                Collect(child.gameObject, into);
        }

        static void RefreshObject(GameObject go)
        {
            if (go.destroyed || go.pending || go.IsAsset)
                return;
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour mb)
                {
                    if (!go.activeInHierarchy)
                        Scheduler.StopAll(mb);
                    RefreshBehaviour(mb);
                }
        }

        /// <summary>Sends whatever Awake/OnEnable/OnDisable the behaviour's state now calls for.</summary>
        internal static void RefreshBehaviour(MonoBehaviour mb)
        {
            var go = mb.gameObject;
            if (mb.destroyed || go.pending || go.IsAsset)
                return;
            if (go.activeInHierarchy && !mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            bool want = mb.awoken && mb.enabled && go.activeInHierarchy && !mb.destroyed;
            if (want != mb.enabledSent)
            {
                mb.enabledSent = want;
                Send(mb, want ? "OnEnable" : "OnDisable");
            }
        }

        static void StartPhase()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                bool any = false;
                foreach (var mb in Behaviours())
                    if (!mb.started && mb.enabledSent && !mb.destroyed)
                    {
                        mb.started = true;
                        any = true;
                        Send(mb, "Start");
                    }
                if (!any)
                    break;
            }
        }

        internal static void ProcessDestroys()
        {
            while (pendingDestroy.Count > 0)
            {
                var list = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (var o in list)
                {
                    if (o.destroyed)
                        continue;
                    if (o is GameObject go)
                        DestroyNow(go);
                    else if (o is Transform)
                        Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                    else if (o is Component c)
                        DestroyComponentNow(c);
                    else
                        o.destroyed = true;
                }
            }
        }

        /// <summary>OnDisable, then OnDestroy (to behaviours that woke), then gone with its children.</summary>
        internal static void DestroyNow(GameObject root)
        {
            var list = new List<GameObject>();
            Collect(root, list);
            var mbs = new List<MonoBehaviour>();
            foreach (var go in list)
                foreach (var c in go.components)
                    if (c is MonoBehaviour mb)
                        mbs.Add(mb);
            foreach (var mb in mbs)
            {
                Scheduler.StopAll(mb);
                if (mb.enabledSent)
                {
                    mb.enabledSent = false;
                    Send(mb, "OnDisable");
                }
            }
            foreach (var mb in mbs)
                if (mb.awoken)
                    Send(mb, "OnDestroy");
            foreach (var mb in mbs)
                Scheduler.Forget(mb);
            root.transform.Detach();
            foreach (var go in list)
            {
                go.destroyed = true;
                foreach (var c in go.components)
                    c.destroyed = true;
                objects.Remove(go);
            }
        }

        static void DestroyComponentNow(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                Scheduler.StopAll(mb);
                if (mb.enabledSent)
                {
                    mb.enabledSent = false;
                    Send(mb, "OnDisable");
                }
                if (mb.awoken)
                    Send(mb, "OnDestroy");
                Scheduler.Forget(mb);
            }
            c.destroyed = true;
            c.gameObject.components.Remove(c);
        }

        /// <summary>Scene load: every object not kept (nor a prefab) is destroyed, with messages.</summary>
        internal static void DestroyScene()
        {
            foreach (var go in objects.ToArray())
                if (!go.destroyed && go.transform.parentT == null && !go.keep && !go.asset)
                    DestroyNow(go);
        }

        internal static void Build(Action build)
        {
            building = true;
            try
            {
                build();
            }
            finally
            {
                building = false;
            }
            WakePending();
        }

        // --- messages ---

        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

        /// <summary>The most derived declaration of the named method (private too), with no or one parameter.</summary>
        internal static MethodInfo FindMethod(Type type, string name, bool withArg)
        {
            var key = (type, name, withArg);
            MethodInfo found;
            if (methods.TryGetValue(key, out found))
                return found;
            for (var t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo any = null;
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition)
                        continue;
                    int n = m.GetParameters().Length;
                    if (n == (withArg ? 1 : 0))
                    {
                        any = m;
                        break;
                    }
                    if (n <= 1 && any == null)
                        any = m;
                }
                found = any;
            }
            methods[key] = found;
            return found;
        }

        /// <summary>Calls the message if the behaviour's type has it; an exception is logged, as Unity does.</summary>
        internal static void Send(MonoBehaviour mb, string name, object arg = null)
        {
            var m = FindMethod(mb.GetType(), name, arg != null);
            if (m == null)
                return;
            try
            {
                m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }
    }
}
