// Stand-in for UnityEngine's renderers, materials, textures, lightmaps, audio, particles, colliders, cameras, lights and Gizmos:
// they hold what is set on them (no renderer, audio device or physics); audio and particles run out their length.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        /// <summary>
        /// The stub gives a new Shader for any name and never null, unlike Unity, which returns
        /// null when no shader of that name is found.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        public Shader shader;
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            properties = new Dictionary<string, object>(source.properties);
        }

        T Get<T>(string name, T fallback) { return properties.TryGetValue(name, out var v) ? (T)v : fallback; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
        public Vector2 mainTextureScale { get { return Get("_MainTex_ST", Vector2.one); } set { properties["_MainTex_ST"] = value; } }
        public Color GetColor(string name) { return Get(name, Color.white); }
        public void SetColor(string name, Color value) { properties[name] = value; }
        public Texture GetTexture(string name) { return Get<Texture>(name, null); }
        public void SetTexture(string name, Texture value) { properties[name] = value; }
        public Vector2 GetTextureOffset(string name) { return Get(name + "_Offset", Vector2.zero); }
        public void SetTextureOffset(string name, Vector2 offset) { properties[name + "_Offset"] = offset; }
        public float GetFloat(string name) { return Get(name, 0f); }
        public void SetFloat(string name, float value) { properties[name] = value; }
        public bool HasProperty(string name) { return properties.ContainsKey(name); }
    }

    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }
    public class Sprite : Object
    {
        public Texture2D texture { get; set; }
    }

    public sealed class LightmapData
    {
        public Texture2D lightmapFar { get; set; }
        public Texture2D lightmapNear { get; set; }
    }
    public sealed class LightmapSettings
    {
        public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
    }

    public class Renderer : Component
    {
        Material[] m_materials = new Material[0];
        public bool enabled = true;
        /// <summary>
        /// Always false in this stub, unlike Unity, where it is true while any camera renders the
        /// object.
        /// </summary>
        public bool isVisible { get { return false; } }
        public int sortingOrder { get; set; }

        internal override void AfterClone(Dictionary<Object, Object> map) { m_materials = (Material[])m_materials.Clone(); }

        public Material[] materials { get { return m_materials; } set { m_materials = value ?? new Material[0]; } }
        /// <summary>
        /// The stub gives back the same array as materials, unlike Unity, where materials hands out
        /// instanced copies and sharedMaterials the shared assets.
        /// </summary>
        public Material[] sharedMaterials { get { return materials; } set { materials = value; } }
        public Material material
        {
            get { return m_materials.Length > 0 ? m_materials[0] : null; }
            set { if (m_materials.Length == 0) m_materials = new Material[1]; m_materials[0] = value; }
        }
        public Material sharedMaterial { get { return material; } set { material = value; } }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        bool playing;
        float playedTime, oneShotLeft;
        public AudioClip clip;
        public bool loop, mute, playOnAwake = true;
        public float volume = 1f, pitch = 1f;
        public bool isPlaying { get { return playing || oneShotLeft > 0f; } }
        public float time { get { return playedTime; } set { playedTime = value; } }

        internal override void AfterClone(Dictionary<Object, Object> map) { playing = false; playedTime = oneShotLeft = 0f; }
        internal override void EngineEnable() { if (playOnAwake && clip != null) Play(); }
        internal override void EngineDisable() { Stop(); }

        public void Play() { if (clip == null) return; playing = true; playedTime = 0f; }
        /// <summary>
        /// The delay argument is ignored, so playback starts at once, unlike Unity, which waits
        /// before starting.
        /// </summary>
        public void Play(ulong delay) { Play(); }
        public void Stop() { playing = false; playedTime = oneShotLeft = 0f; }
        public void Pause() { playing = false; }
        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
        public void PlayOneShot(AudioClip clip, float volumeScale) { if (clip != null) oneShotLeft = Mathf.Max(oneShotLeft, clip.length); }

        // Sound plays in real time, whatever the time scale.
        internal override void Tick(float dt)
        {
            float step = Time.unscaledDeltaTime * pitch;
            oneShotLeft = Mathf.Max(0f, oneShotLeft - step);
            if (!playing || clip == null) return;
            playedTime += step;
            if (playedTime >= clip.length)
            {
                if (loop) playedTime = clip.length > 0f ? playedTime % clip.length : 0f;
                else { playing = false; playedTime = 0f; }
            }
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    public class ParticleSystem : Component
    {
        float elapsed;
        public bool loop = true, playOnAwake = true;
        public float duration = 5f;
        public bool isPlaying { get; private set; }
        public bool isStopped { get { return !isPlaying; } }

        internal override void AfterClone(Dictionary<Object, Object> map) { isPlaying = false; elapsed = 0f; }
        internal override void EngineEnable() { if (playOnAwake) Play(false); }
        internal override void EngineDisable() { isPlaying = false; }

        public void Play() { Play(true); }
        public void Play(bool withChildren) { ForEach(withChildren, p => { p.isPlaying = true; p.elapsed = 0f; }); }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { ForEach(withChildren, p => p.isPlaying = false); }
        /// <summary>
        /// Pausing here only clears isPlaying, so isStopped reads true afterwards, unlike Unity,
        /// which reports a paused system as paused and not stopped.
        /// </summary>
        public void Pause() { isPlaying = false; }
        public void Clear() { }
        void ForEach(bool withChildren, Action<ParticleSystem> action)
        {
            if (!withChildren) { action(this); return; }
            foreach (var p in GetComponentsInChildren<ParticleSystem>(true)) action(p);
        }

        internal override void Tick(float dt)
        {
            if (!isPlaying || loop) return;
            elapsed += dt;
            if (elapsed >= duration) isPlaying = false;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }
    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
    }
    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2f;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public bool isKinematic, useGravity = true;
        public float mass = 1f;
        public void MovePosition(Vector3 position) { transform.position = position; }
        public void MoveRotation(Quaternion rot) { transform.rotation = rot; }
        /// <summary>
        /// The body is empty, so velocity never changes, unlike Unity, which applies the force to
        /// the body.
        /// </summary>
        public void AddForce(Vector3 force) { }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f, orthographicSize = 5f, depth, nearClipPlane = 0.3f, farClipPlane = 1000f;
        public bool orthographic;
        public int cullingMask = -1;
        public Color backgroundColor = Color.black;

        // The first enabled camera tagged "MainCamera" on an active object.
        public static Camera main
        {
            get
            {
                foreach (var go in Scene.objects.ToArray())
                {
                    if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
                    var cam = go.GetComponent<Camera>();
                    if (cam != null && cam.enabled) return cam;
                }
                return null;
            }
        }
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1f, range = 10f;
    }

    public sealed class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }
}
