// Stands in for UnityEngine's animation, audio, rendering and asset types as plain records (no rendering, no sound).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class Mesh : Object
    {
        public Bounds bounds;
    }

    public class Material : Object
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
        internal Renderer owner;   // the renderer this instance was made for by Renderer.material

        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
    }

    /// <summary>Parameters are kept and read back; triggers and Play set the current state name.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        /// <summary>Stand-in read-back: the last trigger set (null after ResetTrigger of it).</summary>
        public string lastTrigger { get; private set; }

        /// <summary>Stand-in read-back: the state name last set by SetTrigger or Play.</summary>
        public string currentState { get; private set; }

        /// <summary>Stand-in read-back: the normalized start time of the state last set by Play.</summary>
        public float? startTime { get; private set; }

        /// <summary>Stand-in read-back: bool, float and int parameters by name.</summary>
        public IReadOnlyDictionary<string, object> parameters { get { return values; } }

        T Get<T>(string name)
        {
            object v;
            return values.TryGetValue(name, out v) && v is T ? (T)v : default(T);
        }

        public void SetTrigger(string name) { lastTrigger = name; currentState = name; startTime = null; }
        public void ResetTrigger(string name) { if (lastTrigger == name) lastTrigger = null; }
        public void SetBool(string name, bool value) { values[name] = value; }
        public bool GetBool(string name) { return Get<bool>(name); }
        public void SetFloat(string name, float value) { values[name] = value; }

        public void Play(string stateName, int layer = -1, float normalizedTime = 0f)
        {
            currentState = stateName;
            startTime = normalizedTime;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(currentState);
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string stateName;

        public AnimatorStateInfo(string stateName) { this.stateName = stateName; }

        public bool IsName(string name) { return stateName == name; }
    }

    /// <summary>Keeps the clip last played and logs "sound: NAME" for each play.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;

        /// <summary>True after Play until Stop (one-shots do not count).</summary>
        public bool isPlaying { get; private set; }

        /// <summary>Stand-in read-back: the clip last played by Play or PlayOneShot.</summary>
        public AudioClip lastPlayed { get; private set; }

        bool CanPlay { get { return enabled && gameObject.activeInHierarchy; } }

        public void Play()
        {
            if (!CanPlay || clip == null)
                return;
            isPlaying = true;
            Played(clip);
        }

        public void Stop() { isPlaying = false; }

        public void PlayOneShot(AudioClip clip)
        {
            if (!CanPlay || clip == null)
                return;
            Played(clip);
        }

        void Played(AudioClip played)
        {
            lastPlayed = played;
            Debug.Log("sound: " + played.name);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        Material instance;

        /// <summary>As Unity: this renderer's own copy of sharedMaterial, made on first read.</summary>
        public Material material
        {
            get
            {
                if (instance == null || instance.owner != this)
                {
                    instance = sharedMaterial != null ? new Material(sharedMaterial) : new Material();
                    instance.owner = this;
                }
                return instance;
            }
            set { sharedMaterial = value; instance = null; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = new Color(1f, 1f, 1f, 1f);
    }
}
