// Stand-in for UnityEngine's art, renderers, camera, animation, particles and sound: they hold their values; nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Screen
    {
        /// <summary>
        /// These are fixed, settable values here; in Unity, Screen.width and Screen.height are
        /// read-only and report the real window size.
        /// </summary>
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class Sprite : Object
    {
    }

    public class Texture : Object
    {
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new Shader here, whereas Unity's Shader.Find returns null for a shader
        /// it doesn't know.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        internal Renderer owner;

        public Material() { }
        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            mainTexture = source.mainTexture;
            mainTextureOffset = source.mainTextureOffset;
            foreach (var kv in source.floats) floats[kv.Key] = kv.Value;
            foreach (var kv in source.colors) colors[kv.Key] = kv.Value;
        }

        public Shader shader { get; set; }
        public Texture mainTexture { get; set; }
        public Vector2 mainTextureOffset { get; set; }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }

        public void SetFloat(string propertyName, float value) => floats[propertyName] = value;
        public float GetFloat(string propertyName) => floats.TryGetValue(propertyName, out var v) ? v : 0f;
        public void SetColor(string propertyName, Color value) => colors[propertyName] = value;
        public Color GetColor(string propertyName) => colors.TryGetValue(propertyName, out var c) ? c : Color.white;
    }

    public class TextAsset : Object
    {
        public TextAsset() { text = ""; }
        public TextAsset(string text) { this.text = text; }

        public string text { get; set; }
    }

    public class AnimationClip : Object
    {
    }

    public class Renderer : Component
    {
        private Material mat;

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";

        public Material sharedMaterial { get => mat; set => mat = value; }

        public Material material
        {
            get
            {
                if (mat != null && mat.owner != this) mat = new Material(mat) { owner = this };
                return mat;
            }
            set
            {
                mat = value;
                if (value != null) value.owner = this;
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
        public Vector2 size { get; set; } = Vector2.one;

        public Bounds bounds
        {
            get
            {
                // The box comes only from the position and the absolute scale, so a sprite always
                // spans one unit per scale unit; Unity sizes sprite bounds from the sprite's own
                // dimensions and pivot.
                if (sprite == null) return new Bounds(transform.position, Vector3.zero);
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), 0f));
            }
        }
    }

    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
        public bool emitting { get; set; } = true;

        /// <summary>
        /// The body is empty here, whereas Unity's Clear removes every point of the trail.
        /// </summary>
        public void Clear() { }
    }

    public class Camera : Behaviour
    {
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
        public float aspect => (float)Screen.width / Screen.height;

        public static Camera main
        {
            get
            {
                // If no active enabled camera carries the MainCamera tag, this falls back to the
                // first enabled one; Unity returns null instead.
                Camera first = null;
                foreach (var cam in FindObjectsOfType<Camera>())
                {
                    if (cam == null || !cam.enabled || !cam.gameObject.activeInHierarchy) continue;
                    if (cam.CompareTag("MainCamera")) return cam;
                    if (first == null) first = cam;
                }
                return first;
            }
        }

        private float HalfHeight(float depth) =>
            orthographic ? orthographicSize : depth * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

        /// <summary>
        /// Camera rotation is ignored, so the camera is treated as looking straight down +z; Unity
        /// applies the camera's full transform.
        /// </summary>
        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float h = HalfHeight(p.z);
            return new Vector3(c.x + (p.x * 2f - 1f) * h * aspect, c.y + (p.y * 2f - 1f) * h, c.z + p.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            float depth = w.z - c.z;
            float h = HalfHeight(depth);
            if (h == 0f) return new Vector3(0.5f, 0.5f, depth);
            return new Vector3((w.x - c.x) / (h * aspect) * 0.5f + 0.5f, (w.y - c.y) / h * 0.5f + 0.5f, depth);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p) =>
            ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z));

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 v = WorldToViewportPoint(w);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }
        public bool overrideSorting { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public Camera worldCamera { get; set; }
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip { get; set; }
        public bool isPlaying { get; private set; }
        public string playingClip { get; private set; }

        public bool Play() => Play(clip != null ? clip.name : null);

        /// <summary>
        /// The clip name is never checked, so this always returns true; Unity returns false when no
        /// clip by that name exists.
        /// </summary>
        public bool Play(string animation)
        {
            playingClip = animation;
            isPlaying = true;
            return true;
        }

        public bool IsPlaying(string name) => isPlaying && playingClip == name;

        public void Stop()
        {
            isPlaying = false;
            playingClip = null;
        }
    }

    public class ParticleSystem : Behaviour
    {
        public bool playOnAwake = true;
        public bool loop;
        public float duration = 1f;
        private float startTime = float.NegativeInfinity;

        public bool isPlaying => startTime != float.NegativeInfinity && (loop || Time.time - startTime < duration);
        public bool isStopped => !isPlaying;

        public void Play() => startTime = Time.time;
        public void Stop() => startTime = float.NegativeInfinity;
        /// <summary>
        /// The body is empty here, whereas Unity's Clear removes all live particles.
        /// </summary>
        public void Clear() { }
        public bool IsAlive() => isPlaying;

        private void OnEnable()
        {
            if (playOnAwake) Play();
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool mute { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool isPlaying { get; private set; }
        public AudioClip lastOneShot { get; private set; }

        /// <summary>
        /// Nothing ends the clip here, so isPlaying stays true until Stop or Pause; in Unity a
        /// non-looping clip stops by itself when it finishes.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Pause() => isPlaying = false;
        public void UnPause() => isPlaying = true;
        public void PlayOneShot(AudioClip oneShot) => lastOneShot = oneShot;
        public void PlayOneShot(AudioClip oneShot, float volumeScale) => lastOneShot = oneShot;
    }
}
