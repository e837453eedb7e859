// Stand-in for the game engine (not the real one): audio, renderers, particles, UI widgets and events only keep their values.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// Stores audio, rendering, particle, light, text and UI widget settings as plain fields and
    /// runs event listeners in the order they were added; playback state comes only from Play, Stop
    /// and Time.time.
    /// </summary>
    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public static event Action<AudioSource> played;
        public AudioClip clip;
        public float volume = 1, minDistance = 1, time;
        public bool loop, playOnAwake;
        public AudioRolloffMode rolloffMode;
        bool playing;
        float endTime;
        public bool isPlaying { get { return playing && clip != null && (loop || Time.time < endTime); } }
        public void Play()
        {
            playing = true;
            endTime = Time.time + (clip == null ? 0 : clip.length);
            played?.Invoke(this);
        }
        public void Stop() { playing = false; }
        internal static void ClearEvents() { played = null; }
    }

    public class ParticleSystem : Component
    {
        public float duration = 1, startSize = 1;
        public Color startColor = Color.white;
        public bool loop;
        bool playing;
        float endTime;
        public bool isPlaying { get { return playing && (loop || Time.time < endTime); } }
        public void Play() { playing = true; endTime = Time.time + duration; }
        public void Stop() { playing = false; }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        Dictionary<string, float> floats = new Dictionary<string, float>();
        public Material() { name = "Material"; }
        public Material(Material source)
        {
            name = source.name; color = source.color;
            floats = new Dictionary<string, float>(source.floats);
        }
        public void SetFloat(string n, float v) { floats[n] = v; }
    }

    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        [SerializeField] Material[] m_Materials = new Material[0];
        bool own;
        /// <summary>
        /// Copies each material once and keeps its name, while Unity's instanced copies get "
        /// (Instance)" appended to the name.
        /// </summary>
        void Own()
        {
            if (own) return;
            own = true;
            for (int i = 0; i < m_Materials.Length; i++) if (m_Materials[i] != null) m_Materials[i] = new Material(m_Materials[i]);
        }
        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; }
        }
        public Material[] sharedMaterials { get { return (Material[])m_Materials.Clone(); } set { m_Materials = (Material[])value.Clone(); } }
        public Material material
        {
            get { Own(); return sharedMaterial; }
            set { own = true; sharedMaterial = value; }
        }
        public Material[] materials
        {
            get { Own(); return (Material[])m_Materials.Clone(); }
            set { own = true; m_Materials = (Material[])value.Clone(); }
        }
    }

    public class MeshRenderer : Renderer { }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class LineRenderer : Renderer
    {
        public Vector3[] points = new Vector3[2];
        public void SetPosition(int i, Vector3 p) { points[i] = p; }
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
        public Color color = Color.white;
    }

    public class Camera : Behaviour { }

    public class Canvas : Behaviour { }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal List<Delegate> calls = new List<Delegate>();
        /// <summary>
        /// Counts listeners added with AddListener, while Unity counts only persistent listeners
        /// and leaves runtime ones out.
        /// </summary>
        public int GetPersistentEventCount() { return calls.Count; }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void Invoke()
        {
            foreach (UnityAction d in calls.ToArray()) d();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void Invoke(T0 arg)
        {
            foreach (UnityAction<T0> d in calls.ToArray()) d(arg);
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public static event Action<Text> changed;
        [SerializeField] string m_Text = "";
        public string text
        {
            get { return m_Text; }
            set { if (value == m_Text) return; m_Text = value; changed?.Invoke(this); }
        }
        internal static void ClearEvents() { changed = null; }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Behaviour
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue, maxValue = 1, value;
    }

    public class Toggle : Behaviour
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        public bool isOn;
    }

    public class Dropdown : Behaviour
    {
        [Serializable] public class DropdownEvent : UnityEvent<int> { }
        public DropdownEvent onValueChanged = new DropdownEvent();
        public int value;
    }

    public class CanvasScaler : Behaviour { }
}
