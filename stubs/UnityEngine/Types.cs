// Stand-in for the Unity engine (Unity is not rebuilt): value types, assets, settings and the
// device services that the scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red => new Color(1, 0, 0);
        public static Color white => new Color(1, 1, 1);
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public static Texture2D whiteTexture { get; } = new Texture2D(4, 4);

        // The size from a PNG header; null for anything else.
        internal static Texture2D FromPng(byte[] data)
        {
            if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return null;
            int Read(int at) => data[at] << 24 | data[at + 1] << 16 | data[at + 2] << 8 | data[at + 3];
            return new Texture2D(Read(16), Read(20));
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        internal Sprite() { }
        /// <summary>
        /// The rect and pivot are ignored, unlike Unity, which builds the sprite from that part of
        /// the texture.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public class Shader : Object
    {
        private Shader() { }
        /// <summary>
        /// Any name gives a new shader here, unlike Unity, which returns null for a shader it
        /// cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        /// <summary>
        /// The shader is ignored; Unity builds the material from it.
        /// </summary>
        public Material(Shader shader) { }
    }
    public class Mesh : Object { }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }

    public class Camera : Behaviour
    {
        public float nearClipPlane = 0.3f;
    }

    public class ParticleSystem : Component
    {
        private bool loopR;
        public MainModule main => new MainModule(this);

        public struct MainModule
        {
            private readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public bool loop { get => system.loopR; set => system.loopR = value; }
        }
    }

    public static class RenderSettings
    {
        public static Material skybox;
        public static Rendering.AmbientMode ambientMode;
        public static Color ambientLight;
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is fixed at 1280x720, unlike Unity, which reports the real display size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        private static string dataPath;
        public static string version => "1.0";
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>
        /// A new temporary folder per run, unlike Unity's fixed folder for the app.
        /// </summary>
        public static string persistentDataPath => dataPath ??= Directory.CreateTempSubdirectory("game-data-").FullName;
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for the run, whereas Unity keeps them on the device between
        /// launches.
        /// </summary>
        private static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        private static T Get<T>(string key, T defaultValue) => prefs.TryGetValue(key, out object v) ? (T)v : defaultValue;
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();
    }

    // Assets under src/Resources, copied beside the program: a Sprite from a .png, a TextAsset from a .txt.
    public static class Resources
    {
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path) + (typeof(T) == typeof(Sprite) ? ".png" : ".txt");
            if (!loaded.TryGetValue(file, out Object asset) && File.Exists(file))
            {
                asset = typeof(T) == typeof(Sprite)
                    ? new Sprite { name = Path.GetFileName(path), texture = Texture2D.FromPng(File.ReadAllBytes(file)) }
                    : new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
                loaded[file] = asset;
            }
            return asset as T;
        }
    }

    // Downloads an http(s) address, or reads a local file (a file:// URL, or a path beside the program).
    public class WWW
    {
        private readonly Task<byte[]> download;

        public WWW(string url)
        {
            if (url.StartsWith("http://") || url.StartsWith("https://"))
            {
                download = new HttpClient().GetByteArrayAsync(url);
            }
            else
            {
                string path = Path.Combine(AppContext.BaseDirectory, url.StartsWith("file://") ? url.Substring(7) : url);
                download = Task.FromResult(File.Exists(path) ? File.ReadAllBytes(path) : null);
            }
        }

        public bool isDone => download.IsCompleted;
        public byte[] bytes => download.IsCompletedSuccessfully ? download.Result : null;
        public string text => bytes == null ? string.Empty : System.Text.Encoding.UTF8.GetString(bytes);
        public Texture2D texture => Texture2D.FromPng(bytes);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    // The device's Java side: answers the Android SDK level of the device stood in for.
    public static class AndroidJNI
    {
        /// <summary>
        /// A fixed SDK level of 30, where Unity reads the device's own value through Java.
        /// </summary>
        public const int sdkLevel = 30;
        public static IntPtr FindClass(string name) => name == "android.os.Build$VERSION" ? new IntPtr(1) : IntPtr.Zero;
        public static IntPtr GetStaticFieldID(IntPtr cls, string name, string sig) => cls != IntPtr.Zero && name == "SDK_INT" ? new IntPtr(2) : IntPtr.Zero;
        public static int GetStaticIntField(IntPtr cls, IntPtr field) => field != IntPtr.Zero ? sdkLevel : 0;
    }

    public enum TextAnchor { LowerCenter }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public class ExecuteInEditMode : Attribute { }

    // Game services (leaderboards, achievements): each report is logged and succeeds.
    public static class Social
    {
        /// <summary>
        /// Every report is logged and succeeds, unlike Unity, which passes the platform's real
        /// result to the callback.
        /// </summary>
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log("ReportScore " + board + " " + score);
            callback(true);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Debug.Log("ReportProgress " + achievementID + " " + progress);
            callback(true);
        }
    }
}

namespace UnityEngine.Rendering
{
    public enum AmbientMode { Skybox, Trilight }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        /// <summary>
        /// The event is only logged and nothing is returned, whereas Unity sends it and returns an
        /// AnalyticsResult.
        /// </summary>
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Debug.Log("Analytics " + customEventName + " " + string.Join(", ", eventData.Select(e => e.Key + "=" + e.Value)));
        }
    }
}
