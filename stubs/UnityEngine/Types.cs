// Stand-in for the Unity engine's value types, assets, device and player services: real vector
// math, a PlayerPrefs kept in a file, and sound, URLs and vibration that are only printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        static Quaternion Axis(float ax, float ay, float az, float degrees)
        {
            float h = degrees * Mathf.Deg2Rad / 2, s = MathF.Sin(h);
            return new Quaternion(ax * s, ay * s, az * s, MathF.Cos(h));
        }

        /// <summary>Turns z degrees around z, then x around x, then y around y, as Unity does.</summary>
        public static Quaternion Euler(float x, float y, float z) => Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);

        public Vector3 eulerAngles
        {
            get
            {
                float ex = MathF.Asin(Mathf.Clamp(2 * (w * x - y * z), -1, 1));
                float ey = MathF.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y));
                float ez = MathF.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z));
                static float Deg(float r) => (r * Mathf.Rad2Deg % 360 + 360) % 360;
                return new Vector3(Deg(ex), Deg(ey), Deg(ez));
            }
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var u = new Vector3(q.x, q.y, q.z);
            Vector3 t = Cross(u, v) * 2;
            return v + t * q.w + Cross(u, t);
        }

        static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    }

    public static class Mathf
    {
        public const float Deg2Rad = MathF.PI / 180f, Rad2Deg = 180f / MathF.PI;
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        /// <summary>max is excluded.</summary>
        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);
        /// <summary>
        /// NextDouble stays below 1, so max itself never comes back, where Unity's float Range may
        /// return either end.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public struct RaycastHit
    {
        public float distance;
    }

    public static class Physics
    {
        /// <summary>There are no colliders here, so nothing is ever hit.</summary>
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
        {
            hitInfo = default;
            return false;
        }
    }

    public static class Application
    {
        /// <summary>
        /// A fixed identifier here; Unity's comes from the player settings of the build.
        /// </summary>
        public static string identifier = "com.company.sniper";
        /// <summary>No browser or store here: the address is printed.</summary>
        public static void OpenURL(string url) => Debug.Log("Open URL: " + url);
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class QualitySettings
    {
        static int level;
        public static int GetQualityLevel() => level;
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = index;
    }

    public static class Handheld
    {
        /// <summary>No device here: prints that it vibrated.</summary>
        public static void Vibrate() => Debug.Log("Vibrate");
    }

    /// <summary>Stored ints and strings, kept in a file so a second start sees what the first stored.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string file = "PlayerPrefs.txt";

        /// <summary>Stand-in only: where the values are kept (tests point it at a file of their own).</summary>
        public static string path
        {
            get => file;
            set { file = value; values = null; }
        }

        static Dictionary<string, string> Values => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        static void Set(string key, string value)
        {
            Values[key] = value;
            // Every set rewrites the whole file at once, where Unity keeps changes in memory until
            // Save or a normal quit.
            File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value));
        }

        public static int GetInt(string key) => Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : 0;
        public static void SetInt(string key, int value) => Set(key, value.ToString());
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out string v) ? v : defaultValue;
        /// <summary>
        /// A newline in the value comes back as a space, since each entry takes one line of the
        /// file; Unity returns the string as stored.
        /// </summary>
        public static void SetString(string key, string value) => Set(key, value.Replace('\n', ' '));

        public static void DeleteAll()
        {
            Values.Clear();
            File.Delete(file);
        }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// The new instance is named after its type and gets no Awake or OnEnable, where Unity's
        /// CreateInstance leaves the name empty and calls both.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T { name = typeof(T).Name };
    }

    public class Sprite : Object { }
    public class Texture : Object { }
    public class Material : Object { }
    public class Font : Object { }
    public class AudioClip : Object { }

    public class Renderer : Component
    {
        public Material material;
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    /// <summary>No sound device here: a source only counts what it played, and an inactive one plays nothing.</summary>
    public class AudioSource : Behaviour
    {
        public int timesPlayed;
        public AudioClip lastClip;

        public void Play() => PlayOneShot(null);

        public void PlayOneShot(AudioClip clip)
        {
            if (!isActiveAndEnabled) return;
            timesPlayed++;
            lastClip = clip;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    public sealed class AsyncOperation
    {
        internal int index, heldFrames;
        public float progress;
        public bool isDone;
        public bool allowSceneActivation = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    /// <summary>
    /// Loads scenes registered with Engine.AddScene: progress climbs to 0.9 over a few frames, holds
    /// there a frame, then the old scene goes, the new one is built and woken and isDone turns true.
    /// </summary>
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Engine.Load(sceneBuildIndex);
        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.Load(sceneName);
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeScene, name = Engine.SceneName(Engine.activeScene) };
    }
}

namespace UnityEngine.Analytics
{
    /// <summary>Stand-in for the analytics service: the event is printed with its parameters.</summary>
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) =>
            Debug.Log("Analytics event " + customEventName + " {" + string.Join(", ", eventData.Select(p => p.Key + ": " + p.Value)) + "}");
    }
}

namespace UnityEngine.UI
{
    public class MaskableGraphic : MonoBehaviour { }

    public class Text : MaskableGraphic
    {
        public string text = "";
        public Font font;
    }

    public class Image : MaskableGraphic
    {
        float fill = 1f;

        /// <summary>Clamped to 0..1.</summary>
        public float fillAmount
        {
            get => fill;
            set => fill = Mathf.Clamp(value, 0f, 1f);
        }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable { }

    public class Toggle : Selectable
    {
        public bool isOn;
    }

    public class Slider : Selectable
    {
        float current;

        /// <summary>Kept within 0..1.</summary>
        public float value
        {
            get => current;
            set => current = Mathf.Clamp(value, 0f, 1f);
        }
    }
}
