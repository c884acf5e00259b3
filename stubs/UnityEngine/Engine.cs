// Stand-in for UnityEngine's engine services and components: time, input, logging, resources,
// prefs, audio, 2D physics data, rendering data and inspector attributes (Unity is not available here).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;
        public static float deltaTime { get; internal set; }
        public static float time => (float)now;
    }

    public enum KeyCode
    {
        None, Space, Return, Escape,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9
    }

    /// <summary>Fed by Host; only mouse button 0 exists.</summary>
    public static class Input
    {
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), nextKeys = new HashSet<KeyCode>();
        internal static bool down, up, held, nextDown, nextUp;
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static bool anyKeyDown => keys.Count > 0 || down;
        /// <summary>
        /// Any button other than 0 reads false in this stub, while Unity also reports buttons 1 and
        /// 2, the right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static void ResetInputAxes() { keys.Clear(); down = up = false; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("error: " + message);
    }

    public class TextAsset : Object
    {
        public string text { get; set; }
    }

    public static class Resources
    {
        /// <summary>Reads Resources/&lt;path&gt;.json next to the program.</summary>
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            // Only a .json file is found here, while Unity's Resources.Load finds an asset of any
            // type under a Resources folder.
            return File.Exists(file) ? new TextAsset { text = File.ReadAllText(file), name = Path.GetFileName(path) } : null;
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        /// <summary>
        /// System.Text.Json reads only public fields here, so private [SerializeField] fields keep
        /// their defaults, unlike Unity's JsonUtility.
        /// </summary>
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    /// <summary>Kept in memory only.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;
    }

    public static class Application
    {
        /// <summary>
        /// Only prints the URL, while Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("[open] " + url);
    }

    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public class Coroutine { }

    public class AudioClip : Object { }
    public class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1;
        /// <summary>
        /// Prints the clip name and volume instead of playing any sound.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1)
        {
            if (clip != null) Console.WriteLine("[sound] " + clip.name + " at " + (volume * volumeScale).ToString("0.##", CultureInfo.InvariantCulture));
        }
    }

    public enum ForceMode2D { Force, Impulse }

    /// <summary>Host applies gravity and velocity each frame.</summary>
    public class Rigidbody2D : Component
    {
        public bool isKinematic { get; set; }
        public Vector2 velocity { get; set; }
        public float mass { get; set; } = 1;
        public float gravityScale { get; set; } = 1;
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
            velocity += mode == ForceMode2D.Impulse ? force / mass : force / mass * Time.deltaTime;
    }

    public class PhysicsMaterial2D : Object { }
    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public PhysicsMaterial2D sharedMaterial { get; set; }
    }
    public class Collision2D
    {
        public Collider2D collider { get; set; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        /// <summary>
        /// Only stores the value, so no animation reacts to it, unlike Unity.
        /// </summary>
        public void SetBool(string name, bool value) => bools[name] = value;
    }

    public class Sprite : Object { }
    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
    }
    public class TextMesh : Component
    {
        public string text { get; set; }
        public Color color { get; set; } = Color.white;
    }
    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class SpaceAttribute : Attribute
    {
        public SpaceAttribute() { }
        public SpaceAttribute(float height) { }
    }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}
