// Stand-in for Unity's cameras, renderers, materials, textures, audio and animators (the engine is not on this machine): nothing is drawn or heard, values are kept.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main => World.All().Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
    }

    public class Texture : Object
    {
        public Texture(string name) { this.name = name; }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Vector2 mainTextureOffset;
        public Material() { }
        public Material(Material source) { name = source.name; color = source.color; mainTextureOffset = source.mainTextureOffset; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        [SerializeField] Material m_Material;
        bool m_Own;
        public Material sharedMaterial { get => m_Material; set { m_Material = value; m_Own = false; } }
        // As Unity: the first read of material gives this renderer its own copy of the shared one.
        public Material material
        {
            get
            {
                if (!m_Own && m_Material != null) { m_Material = new Material(m_Material) { name = m_Material.name + " (Instance)" }; m_Own = true; }
                return m_Material;
            }
            set { m_Material = value; m_Own = true; }
        }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        [NonSerialized] public List<AudioClip> played = new List<AudioClip>();
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = clip != null;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) => played.Add(clip);
        public void PlayOneShot(AudioClip clip, float volumeScale) => played.Add(clip);
        internal override void OnState(bool on) { if (!on) isPlaying = false; }
    }

    public enum AnimatorUpdateMode { Normal = 0, UnscaledTime = 2 }

    public struct AnimatorStateInfo
    {
        public float normalizedTime { get; internal set; }
    }

    public class Animator : Behaviour
    {
        public AnimatorUpdateMode updateMode;
        [NonSerialized] public List<string> triggers = new List<string>();
        double t0, u0;
        internal override void OnState(bool on) { if (on) { t0 = Time.t; u0 = Time.ut; } }
        public void SetTrigger(string name) => triggers.Add(name);
        // The state's time grows by 1 a second of the update mode's clock since the animator was enabled.
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo { normalizedTime = (float)(updateMode == AnimatorUpdateMode.UnscaledTime ? Time.ut - u0 : Time.t - t0) };
    }
}
