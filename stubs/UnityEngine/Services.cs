// Plain stand-in for the Unity engine's services: time, input, screen, application, logging,
// PlayerPrefs, WWW, colliders, audio, renderer and camera. The host (the example) sets what a device
// would give. Not the engine: no rendering, no sound output, no real physics.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
    public enum KeyCode { Escape = 27 }
    public enum RuntimePlatform { LinuxPlayer = 13, Android = 11 }
    public enum SystemLanguage { Chinese = 6, English = 10, Japanese = 22 }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Time
    {
        /// <summary>The frame's time times timeScale; the fixed step inside FixedUpdate.</summary>
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1;
        public static float time { get; internal set; }
    }

    public static class Input
    {
        public static int touchCount { get; set; }
        public static Vector3 acceleration { get; set; }
        internal static HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static int sleepTimeout;
    }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

        /// <summary>Loads the scene at the end of the frame in which allowSceneActivation is true.</summary>
        public static AsyncOperation LoadLevelAsync(string name)
        {
            var op = new AsyncOperation { scene = name };
            Engine.loading.Add(op);
            return op;
        }

        public static void Quit() => Engine.quit = true;
    }

    public class YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        public bool allowSceneActivation = true;
        public bool isDone { get; internal set; }
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Integer settings kept in a text file of key=value lines at Engine.prefsFile.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values => values ??= File.Exists(Engine.prefsFile)
            ? File.ReadAllLines(Engine.prefsFile).Select(l => l.Split('=')).Where(p => p.Length == 2)
                .ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        internal static void Forget() => values = null;
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void Save() => File.WriteAllLines(Engine.prefsFile, Values.Select(p => p.Key + "=" + p.Value));
    }

    /// <summary>Fetches a url at once: http(s) with a real GET, file:// from disk.</summary>
    public class WWW
    {
        public string text = "";
        public string error;
        public bool isDone => true;

        public WWW(string url)
        {
            try
            {
                var uri = new Uri(url);
                if (uri.IsFile) text = File.ReadAllText(uri.LocalPath);
                else using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
                    text = client.GetStringAsync(uri).GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }
    }

    public static class Physics
    {
        internal static HashSet<(int, int)> ignored = new HashSet<(int, int)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            var pair = (Math.Min(layer1, layer2), Math.Max(layer1, layer2));
            if (ignore) ignored.Add(pair); else ignored.Remove(pair);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    /// <summary>An axis-aligned box after position and scale; rotation is not applied.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector3 c = transform.position + Vector3.Scale(s, center);
                Vector3 half = Vector3.Scale(s, size) * 0.5f;
                half = new Vector3(Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z));
                return new Bounds { min = c - half, max = c + half };
            }
        }
    }

    public struct Bounds
    {
        public Vector3 min, max;
    }

    public class AudioClip : Object
    {
        public float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    /// <summary>There is no sound device: a clip plays for its length, or until stopped if it loops.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        bool playing;
        double startedAt;

        public bool isPlaying => playing && clip is not null && (loop || Engine.realTime - startedAt < clip.length);
        public void Play() { playing = true; startedAt = Engine.realTime; }
        public void Stop() => playing = false;
    }

    public class Material : Object
    {
        public Vector2 mainTextureScale = new Vector2(1, 1);
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        Material ownMaterial;
        public Material material => ownMaterial ??= new Material { name = name };
    }

    public class Camera : Behaviour { }

    /// <summary>
    /// Stand-in for the phone's Java side (ads, store, rating): prints each call with its arguments
    /// and calls nothing back, so the store always answers unpaid.
    /// </summary>
    public class AndroidJavaObject
    {
        readonly string className;
        public AndroidJavaObject(string className) { this.className = className; }
        public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject(className + "." + fieldName);
        public void Call(string methodName, params object[] args) =>
            Console.WriteLine($"[Android] {className}.{methodName}({string.Join(", ", args)})");
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
