// Stand-in for UnityEngine (Unity 2018): plain art and scene objects (Texture, Sprite, Mesh, Shader, Material,
// Renderer, MeshRenderer, MeshFilter, ParticleSystem, AudioSource, AudioMixer, Rigidbody, Canvas, RenderSettings).
// They keep their values; nothing is drawn or heard. Written from the project's callers; not Unity's code.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { }
    public class Sprite : Object { }
    public class Mesh : Object { }

    public class Shader : Object
    {
        /// <summary>
        /// Always gives a blank shader named after the argument, shared per name; Unity's
        /// Shader.Find gives null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) { return (Shader)Resources.Placeholder(typeof(Shader), name); }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>();
        Material() { }
        public Material(Shader shader) { this.shader = shader; name = ""; }
        public Material(Material source)
        {
            shader = source.shader; name = source.name;
            foreach (var p in source._textures) _textures[p.Key] = p.Value;
            foreach (var p in source._colors) _colors[p.Key] = p.Value;
        }
        internal override Object CloneAsset() { return new Material(this); }

        public Shader shader { get; set; }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public void SetTexture(string name, Texture value) { _textures[name] = value; }
        public Texture GetTexture(string name) { Texture t; return _textures.TryGetValue(name, out t) ? t : null; }
        public void SetColor(string name, Color value) { _colors[name] = value; }
        public Color GetColor(string name) { Color c; return _colors.TryGetValue(name, out c) ? c : Color.white; }
    }

    public static class RenderSettings
    {
        public static Material skybox { get; set; }
    }

    /// <summary>material/materials give this renderer its own copies of the shared materials on first use, as Unity does.</summary>
    public class Renderer : Component
    {
        [SerializeField] Material[] m_Materials = new Material[0];
        [SerializeField] bool m_Enabled = true;
        bool _ownCopies;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; }
        }
        public Material[] sharedMaterials { get { return (Material[])m_Materials.Clone(); } set { m_Materials = (Material[])value.Clone(); } }
        public Material material
        {
            get { OwnCopies(); return sharedMaterial ?? (sharedMaterial = new Material((Shader)null) { name = name + " (Instance)" }); }
        }
        public Material[] materials
        {
            get { OwnCopies(); return sharedMaterials; }
            set { sharedMaterials = value; _ownCopies = true; }
        }
        void OwnCopies()
        {
            if (_ownCopies) return;
            _ownCopies = true;
            m_Materials = m_Materials.Select(m => m == null ? null : new Material(m) { name = m.name + " (Instance)" }).ToArray();
        }
    }
    public class MeshRenderer : Renderer { }

    public class MeshFilter : Component
    {
        [SerializeField] Mesh m_Mesh;
        public Mesh mesh { get { return m_Mesh; } set { m_Mesh = value; } }
    }

    public class ParticleSystem : Component
    {
        bool _playing, _paused;
        float _rateOverTime = 10f;
        public bool isPlaying { get { return _playing; } }
        public bool isPaused { get { return _paused; } }
        /// <summary>
        /// withChildren is ignored here; in Unity a true value also plays, stops or pauses the
        /// particle systems on child objects.
        /// </summary>
        public void Play(bool withChildren = true) { _playing = true; _paused = false; }
        public void Stop(bool withChildren = true) { _playing = false; _paused = false; }
        public void Pause(bool withChildren = true) { if (_playing) { _playing = false; _paused = true; } }
        public EmissionModule emission { get { return new EmissionModule(this); } }

        public struct EmissionModule
        {
            readonly ParticleSystem _system;
            internal EmissionModule(ParticleSystem system) { _system = system; }
            public MinMaxCurve rateOverTime { get { return _system._rateOverTime; } set { _system._rateOverTime = value.constant; } }
        }
        public struct MinMaxCurve
        {
            public float constant;
            public MinMaxCurve(float constant) { this.constant = constant; }
            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }
    }

    public class AudioSource : Behaviour
    {
        [SerializeField] float m_Volume = 1f;
        bool _playing;
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
        public bool isPlaying { get { return _playing; } }
        public void Play() { _playing = true; }
        public void Stop() { _playing = false; }
    }

    public class Rigidbody : Component
    {
        public Vector3 angularVelocity { get; set; }
    }

    public class Canvas : Behaviour { }
}

namespace UnityEngine.Audio
{
    /// <summary>Keeps the exposed parameters that SetFloat sets.</summary>
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> _floats = new Dictionary<string, float>();
        /// <summary>
        /// Accepts any name and always returns true; Unity returns false for a name that is not an
        /// exposed parameter, and its GetFloat gives an exposed parameter's current value even if
        /// it was never set.
        /// </summary>
        public bool SetFloat(string name, float value) { _floats[name] = value; return true; }
        public bool GetFloat(string name, out float value) { return _floats.TryGetValue(name, out value); }
        internal override Object CloneAsset() { var m = new AudioMixer(); foreach (var p in _floats) m._floats[p.Key] = p.Value; return m; }
    }
}
