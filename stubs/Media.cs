// Stand-in for the engine's animation, audio, particles, renderers, textures, Resources, GUITexture,
// camera, input and PlayerPrefs. The speaker prints each clip that starts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class AnimationState
    {
        public string name;
        public float length;
        public float speed = 1;
    }

    /// <summary>Clips and lengths come from the scene (AddClip); a clip plays until length / speed has passed.</summary>
    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        AnimationState current;
        float startTime;

        public void AddClip(string clip, float length) => states[clip] = new AnimationState { name = clip, length = length };
        public AnimationState this[string clip] => states.TryGetValue(clip, out var s) ? s : null;
        public bool isPlaying => current != null && (Time.time - startTime) * current.speed < current.length;
        public bool IsPlaying(string clip) => isPlaying && current.name == clip;

        public bool Play(string clip)
        {
            if (!states.TryGetValue(clip, out current)) return false;
            startTime = Time.time;
            return true;
        }

        /// <summary>The clip already playing goes on.</summary>
        public void CrossFade(string clip) { if (!IsPlaying(clip)) Play(clip); }
        public void Stop() => current = null;

        internal override Component Copy()
        {
            var a = (Animation)base.Copy();
            a.states = states.ToDictionary(p => p.Key, p => new AnimationState { name = p.Value.name, length = p.Value.length, speed = p.Value.speed });
            a.current = null;
            return a;
        }
    }

    public class AudioClip : Object
    {
        public float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public enum AudioRolloffMode { Logarithmic, Linear }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, playOnAwake = true;
        public float volume = 1;
        public AudioRolloffMode rolloffMode;
        bool playing;
        float startTime;

        public float time => playing || startTime > 0 ? (loop && clip ? (Time.time - startTime) % clip.length : Time.time - startTime) : 0;
        public bool isPlaying => playing && clip && (loop || Time.time - startTime < clip.length);

        public void Play()
        {
            if (!clip) return;
            playing = true;
            startTime = Time.time;
            Console.WriteLine("sound: " + clip.name);
        }
        /// <summary>
        /// Pause keeps startTime, so time goes on growing while paused, unlike Unity, where time
        /// holds its position.
        /// </summary>
        public void Pause() => playing = false;
        public void Stop() { playing = false; startTime = 0; }
    }

    public class ParticleSystem : Component
    {
        public int playCount;
        /// <summary>
        /// Play only counts calls and emits nothing, unlike Unity's particle system.
        /// </summary>
        public void Play() => playCount++;
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }

    public class Material
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
        internal override Component Copy()
        {
            var r = (Renderer)base.Copy();
            r.material = new Material { mainTexture = material.mainTexture };
            return r;
        }
    }

    /// <summary>Loads from the Resources folder beside the program; null when the file is absent.</summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
            // Any file with a matching name gives a new empty Texture2D whatever its type, where
            // Unity returns the asset of its own type.
            return Directory.Exists(dir) && Directory.EnumerateFiles(dir, path + ".*").Any() ? new Texture2D { name = path } : null;
        }
    }

    /// <summary>Its screen rect is its transform position as a fraction of the screen plus its pixelInset.</summary>
    public class GUITexture : Behaviour
    {
        public Rect pixelInset;
        public Color color = Color.gray;
        public Rect ScreenRect
        {
            get
            {
                Vector3 p = transform.position;
                return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
            }
        }
        public bool HitTest(Vector3 screenPosition) => ScreenRect.Contains(screenPosition);
    }

    public class Camera : Behaviour
    {
        public float fov = 60;
        Matrix4x4? customProjection;
        static Camera cached;

        public static Camera main => cached && cached.gameObject.activeSelf && cached.enabled && cached.tag == "MainCamera" ? cached
            : cached = Engine.Live().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);
        public static Camera mainCamera => main;

        public float aspect => (float)Screen.width / Screen.height;
        public Matrix4x4 projectionMatrix
        {
            // Near and far planes are fixed at 0.3 and 1000, with no properties to change them as
            // Unity's camera has.
            get => customProjection ?? Matrix4x4.Perspective(fov, aspect, 0.3f, 1000);
            set => customProjection = value;
        }
        public void ResetProjectionMatrix() => customProjection = null;

        /// <summary>From the camera through that screen point, by its fov and rotation.</summary>
        public Ray ScreenPointToRay(Vector3 p)
        {
            float t = (float)Math.Tan(fov * Mathf.Deg2Rad / 2);
            var local = new Vector3((p.x / Screen.width * 2 - 1) * t * aspect, (p.y / Screen.height * 2 - 1) * t, 1);
            return new Ray(transform.position, transform.rotation * local);
        }

        /// <summary>The host's renderer: where a world point lands on the screen, or null behind the camera.</summary>
        public Vector2? WorldToScreenPoint(Vector3 world)
        {
            // Unity returns a Vector3 with depth in z and never null; this gives a Vector2 or
            // null.
            Vector3 l = Quaternion.Inverse(transform.rotation) * (world - transform.position);
            if (l.z <= 0.01f) return null;
            float t = (float)Math.Tan(fov * Mathf.Deg2Rad / 2);
            return new Vector2((l.x / (l.z * t * aspect) + 1) / 2 * Screen.width, (l.y / (l.z * t) + 1) / 2 * Screen.height);
        }
    }

    public enum KeyCode { None, Escape, W, A, S, D }

    /// <summary>Keys, taps and their positions as the host plays them; a "down" lasts one frame.</summary>
    public static class Input
    {
        static readonly Dictionary<KeyCode, float> held = new Dictionary<KeyCode, float>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static bool mouseDown;
        public static Vector3 mousePosition { get; private set; }

        public static bool GetKey(KeyCode key) => held.ContainsKey(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        /// <summary>
        /// Only button 0 can report a press; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;

        public static void Press(KeyCode key, float seconds) { held[key] = Time.time + seconds; down.Add(key); }
        public static void Tap(Vector2 position) { mousePosition = position; mouseDown = true; }

        internal static void EndFrame()
        {
            down.Clear();
            mouseDown = false;
            foreach (var k in held.Where(p => p.Value <= Time.time + 1e-4f).Select(p => p.Key).ToList()) held.Remove(k);
        }
    }

    /// <summary>Kept in the file that the environment variable PLAYERPREFS_FILE names (default PlayerPrefs.txt).</summary>
    public static class PlayerPrefs
    {
        static string loadedFrom;
        static Dictionary<string, string> values = new Dictionary<string, string>();

        static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt";

        static Dictionary<string, string> Values
        {
            get
            {
                if (loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = File.Exists(FilePath) ? File.ReadAllLines(FilePath).Select(l => l.Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
                }
                return values;
            }
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out var v) && int.TryParse(v, out int i) ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue) => Values.TryGetValue(key, out var v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, value.ToString(CultureInfo.InvariantCulture));

        static void Set(string key, string value)
        {
            Values[key] = value;
            // Each set rewrites the file at once; Unity keeps changes in memory until
            // PlayerPrefs.Save or quit.
            File.WriteAllLines(FilePath, values.Select(p => p.Key + "=" + p.Value));
        }
    }
}
