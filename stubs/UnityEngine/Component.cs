// Stand-in for Unity's Component, Behaviour and MonoBehaviour: the object link, enabled, coroutines and Invoke.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject go;

        public GameObject gameObject
        {
            get { return go; }
            internal set { go = value; }
        }

        public Transform transform { get { return go.transform; } }

        public override string name
        {
            get { return go != null ? go.name : base.name; }
            set { if (go != null) go.name = value; else base.name = value; }
        }

        public string tag
        {
            get { return go.tag; }
            set { go.tag = value; }
        }

        /// <summary>
        /// Only compares strings here; Unity also logs an error for a tag that is not defined.
        /// </summary>
        public bool CompareTag(string tag) { return go.tag == tag; }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
        public void SendMessage(string methodName, object value = null) { go.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        /// <summary>On a MonoBehaviour a change sends OnEnable/OnDisable (coroutines keep running).</summary>
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                    return;
                isEnabled = value;
                if (this is MonoBehaviour mb)
                    Engine.RefreshBehaviour(mb);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return isEnabled && go != null && go.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, enabledSent, started;

        /// <summary>Runs up to the first yield at once; null (with a warning) on an inactive object.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Scheduler.Start(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
                routine.stopped = true;
        }

        /// <summary>Stops the coroutines started with this same enumerator object.</summary>
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var co in Scheduler.coroutines)
                if (co.owner == (object)this && co.routine == routine)
                    co.stopped = true;
        }

        public void StopAllCoroutines()
        {
            Scheduler.StopAll(this);
        }

        /// <summary>Calls the method by name after the delay, on scaled time.</summary>
        public void Invoke(string methodName, float time)
        {
            Scheduler.invokes.Add(new Scheduler.Pending { owner = this, method = methodName, due = Time.timeD + time, frame = Time.frameCount });
        }

        public void CancelInvoke()
        {
            Scheduler.invokes.RemoveAll(p => p.owner == (object)this);
        }

        public void CancelInvoke(string methodName)
        {
            Scheduler.invokes.RemoveAll(p => p.owner == (object)this && p.method == methodName);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
