// Stand-in for the Unity engine: the built-in components that the game's scripts use, without a renderer,
// a physics engine or an audio device. Each keeps the state that the scripts set, so it can be read back.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080 by 1920 in this stub; Unity reports the size of the actual screen or
        /// window.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
    }

    /// <summary>A camera with a plain orthographic projection along its forward axis.</summary>
    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                foreach (var b in EngineHost.behaviours)
                    if (b is Camera c && !c.destroyed && c.enabled && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera") return c;
                return null;
            }
        }

        float PixelsPerUnit { get { return Screen.height / (2 * orthographicSize); } }

        /// <summary>
        /// Ignores the camera's rotation and rect and never uses perspective; Unity applies the
        /// camera's full projection and viewport rect.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            var p = transform.position;
            return new Vector3(Screen.width / 2f + (world.x - p.x) * PixelsPerUnit, Screen.height / 2f + (world.y - p.y) * PixelsPerUnit, world.z - p.z);
        }

        public Ray ScreenPointToRay(Vector3 screen)
        {
            var p = transform.position;
            var origin = new Vector3(p.x + (screen.x - Screen.width / 2f) / PixelsPerUnit, p.y + (screen.y - Screen.height / 2f) / PixelsPerUnit, p.z);
            return new Ray(origin, transform.rotation * Vector3.forward);
        }
    }

    public class Material : Object
    {
        public Material(string name) { this.name = name; }
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    public class AudioSource : Behaviour { }

    /// <summary>Keeps the parameters that scripts set, for the state machine that a scene would attach.</summary>
    public class Animator : Behaviour
    {
        public float speed = 1;
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out var v) && (bool)v; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) { return parameters.TryGetValue(name, out var v) ? (int)v : 0; }
    }

    public enum ParticleSystemSimulationSpace { Local, World }

    /// <summary>Plays when its object becomes active, as a system set to play on awake does.</summary>
    public class ParticleSystem : Behaviour
    {
        float shapeRadius = 1;
        public bool isPlaying { get; private set; }
        public ParticleSystemSimulationSpace simulationSpace;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        void OnEnable() { Play(); }
        void OnDisable() { Stop(); }

        public ShapeModule shape { get { return new ShapeModule(this); } }

        /// <summary>A handle onto the system: setting the radius changes the system's shape.</summary>
        public struct ShapeModule
        {
            readonly ParticleSystem system;
            internal ShapeModule(ParticleSystem system) { this.system = system; }
            public float radius { get { return system.shapeRadius; } set { system.shapeRadius = value; } }
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        /// <summary>
        /// The pivot argument is ignored and not stored; Unity keeps it as the sprite's pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect, name = texture == null ? "" : texture.name }; }
    }

    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

    public class Texture2D : Object
    {
        readonly byte[] pixels;
        public int width { get; private set; }
        public int height { get; private set; }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            // Format and mipChain are ignored: pixels always take three bytes (RGB), even for the
            // RGBA32 of the two-argument constructor; Unity sizes the data by format.
            pixels = new byte[width * height * 3];
        }

        /// <summary>There is no renderer: the screen that is read is blank (black).</summary>
        public void ReadPixels(Rect source, int destX, int destY) { Array.Clear(pixels); }

        /// <summary>
        /// Empty: Unity uploads the pixels to the GPU here; this stub has no GPU.
        /// </summary>
        public void Apply() { }

        /// <summary>A real PNG: 8-bit RGB, rows filtered with None, compressed with zlib.</summary>
        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                raw.Write(pixels, y * width * 3, width * 3);
            }
            var compressed = new MemoryStream();
            using (var z = new ZLibStream(compressed, CompressionLevel.Optimal, true)) z.Write(raw.ToArray());

            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new MemoryStream();
            WriteInt(header, width);
            WriteInt(header, height);
            // Colour type 2, RGB without alpha, for every texture; Unity keeps the alpha channel
            // in the PNG of a texture that has one, such as RGBA32.
            header.Write(new byte[] { 8, 2, 0, 0, 0 });
            Chunk(png, "IHDR", header.ToArray());
            Chunk(png, "IDAT", compressed.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void WriteInt(Stream s, int v) { s.Write(new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }); }

        static void Chunk(Stream s, string type, byte[] data)
        {
            WriteInt(s, data.Length);
            var body = new byte[4 + data.Length];
            System.Text.Encoding.ASCII.GetBytes(type).CopyTo(body, 0);
            data.CopyTo(body, 4);
            s.Write(body);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            WriteInt(s, (int)~crc);
        }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    public class ExecuteInEditMode : Attribute { }
    /// <summary>
    /// No effect in this stub: AddComponent does not add the required component, which Unity adds
    /// on its own.
    /// </summary>
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine("[log] " + message); }
        public static void LogError(object message) { Console.WriteLine("[error] " + message); }
    }

    public static class Application
    {
        /// <summary>The folder named by UNITY_PERSISTENT_DATA_PATH, else a folder under the user's local data.</summary>
        public static string persistentDataPath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "unity-game-data");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>There is no browser: the URL is printed.</summary>
        public static void OpenURL(string url) { Console.WriteLine("[open url] " + url); }
    }

    /// <summary>Kept in memory and written to PlayerPrefs.json under persistentDataPath on Save; read at the first use after a start.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(FilePath) ? System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
                return values;
            }
        }

        /// <summary>
        /// Drops every change not yet saved; Unity also writes PlayerPrefs to disk when the
        /// application quits, without a call to Save.
        /// </summary>
        internal static void Reload() { values = null; }

        static string Get(string key, string kind) { return Values.TryGetValue(key, out var v) && v.StartsWith(kind) ? v.Substring(2) : null; }

        public static void SetInt(string key, int value) { Values[key] = "i:" + value; }
        public static int GetInt(string key, int defaultValue = 0) { var v = Get(key, "i:"); return v == null ? defaultValue : int.Parse(v); }
        public static void SetFloat(string key, float value) { Values[key] = "f:" + value.ToString("R", System.Globalization.CultureInfo.InvariantCulture); }
        public static float GetFloat(string key, float defaultValue = 0) { var v = Get(key, "f:"); return v == null ? defaultValue : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture); }
        public static void SetString(string key, string value) { Values[key] = "s:" + value; }
        public static string GetString(string key, string defaultValue = "") { return Get(key, "s:") ?? defaultValue; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void Save() { File.WriteAllText(FilePath, System.Text.Json.JsonSerializer.Serialize(Values)); }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32 }

    /// <summary>What the device reports this frame; the host sets it before each Step and it clears after.</summary>
    public static class Input
    {
        static readonly List<Touch> touches = new List<Touch>();
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static bool mouseDown, mouseHeld, mouseUp;

        public static Vector3 mousePosition { get; private set; }
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        /// <summary>
        /// Only button 0 is kept, and any other button reads false; Unity also reports the right
        /// (1) and middle (2) buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        /// <summary>
        /// Every touch gets fingerId 0; Unity gives each finger its own id.
        /// </summary>
        public static void SetTouch(TouchPhase phase, Vector2 position) { touches.Add(new Touch { phase = phase, position = position }); }

        public static void SetMouse(bool down, bool held, bool up, Vector3 position)
        {
            mouseDown = down;
            mouseHeld = held;
            mouseUp = up;
            mousePosition = position;
        }

        public static void PressKey(KeyCode key) { keysDown.Add(key); }

        internal static void EndFrame()
        {
            touches.Clear();
            keysDown.Clear();
            mouseDown = mouseUp = false;
        }
    }
}

namespace UnityEngine.SceneManagement { }
namespace UnityEngine.SocialPlatforms { }
namespace UnityEngine.Advertisements { }
