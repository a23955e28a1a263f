// Stand-in for the rest of the UnityEngine API that the game's scripts call: time, the console,
// the application and its scene loads, input keys, ping, gizmos, renderers, particles, animator.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime { get; internal set; }
        public static float time => (float)Engine.now;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        /// <summary>Draws only in the editor's scene view, which this host has not.</summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default) { }
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static string loadedLevelName { get; internal set; } = "";
        public static void LoadLevel(string name) => Engine.RequestLoad(name, false);
        /// <summary>
        /// Unity's LoadLevelAsync returns an AsyncOperation to wait on; here it returns nothing and
        /// asks for the same load as LoadLevel.
        /// </summary>
        public static void LoadLevelAsync(string name) => Engine.RequestLoad(name, false);
        public static void LoadLevelAdditiveAsync(string name) => Engine.RequestLoad(name, true);
        /// <summary>
        /// Only writes the address to the console, whereas Unity opens it in the system's browser.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class QualitySettings
    {
        public static int vSyncCount;
    }

    public enum KeyCode
    {
        A = 97,
        D = 100,
    }

    /// <summary>Keys that the host presses and releases between frames.</summary>
    public static class Input
    {
        static readonly List<(KeyCode key, bool down)> queued = new List<(KeyCode, bool)>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        internal static void Queue(KeyCode key, bool pressed) => queued.Add((key, pressed));

        internal static void NextFrame()
        {
            foreach (var (key, pressed) in queued) (pressed ? down : up).Add(key);
            queued.Clear();
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
        }

        internal static void Clear()
        {
            queued.Clear();
            EndFrame();
        }
    }

    /// <summary>
    /// Pings the address in the NINJA_PING_HOST setting (127.0.0.1 when unset), never the address
    /// the script names, and measures the real round trip in milliseconds (-1 when it fails).
    /// </summary>
    public sealed class Ping
    {
        readonly System.Net.NetworkInformation.Ping ping = new System.Net.NetworkInformation.Ping();
        readonly System.Threading.Tasks.Task<System.Net.NetworkInformation.PingReply> reply;

        public Ping(string address)
        {
            var host = Environment.GetEnvironmentVariable("NINJA_PING_HOST");
            reply = ping.SendPingAsync(string.IsNullOrEmpty(host) ? "127.0.0.1" : host, 2000);
        }

        public void DestroyPing() => ping.Dispose();

        public bool isDone => reply.IsCompleted;
        public int time => reply.IsCompletedSuccessfully && reply.Result.Status == System.Net.NetworkInformation.IPStatus.Success
            ? (int)reply.Result.RoundtripTime : -1;
    }

    /// <summary>Keeps the lines drawn in the last gizmo pass (Engine.DrawGizmos) for the host to read.</summary>
    public static class Gizmos
    {
        public static Color color = Color.white;
        public static readonly List<(Vector3 from, Vector3 to, Color color)> lines = new List<(Vector3, Vector3, Color)>();
        public static void DrawLine(Vector3 from, Vector3 to) => lines.Add((from, to, color));
    }

    public class Sprite : Object { }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public int sortingOrder;
        [NonSerialized] Material instance;
        public Material material => instance ??= new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class TrailRenderer : Renderer { }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        public void SetInteger(string name, int value) => integers[name] = value;
        public int GetInteger(string name) => integers.TryGetValue(name, out var v) ? v : 0;
    }

    public class CharacterController : Component { }

    public enum ParticleSystemTriggerEventType { Inside, Outside, Enter, Exit }

    public class ParticleSystem : Component
    {
        public float emissionRate = 10;
        public bool enableEmission = true;
        public bool isPlaying { get; private set; } = true;
        [NonSerialized] internal List<Particle> entered = new List<Particle>(), left = new List<Particle>();
        [NonSerialized] internal Component[] triggerColliders = new Component[1];

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public TriggerModule trigger => new TriggerModule(this);

        public int GetTriggerParticles(ParticleSystemTriggerEventType type, List<Particle> particles)
        {
            particles.Clear();
            // Inside and Outside always give an empty list here, whereas Unity returns the
            // particles currently inside or outside the trigger colliders. Enter and Exit give
            // copies of the entered and left lists.
            particles.AddRange(type == ParticleSystemTriggerEventType.Enter ? entered : type == ParticleSystemTriggerEventType.Exit ? left : new List<Particle>());
            return particles.Count;
        }

        public void SetTriggerParticles(ParticleSystemTriggerEventType type, List<Particle> particles)
        {
            // Any type other than Enter, including Inside and Outside, overwrites the left list,
            // whereas Unity writes back to the category named.
            var target = type == ParticleSystemTriggerEventType.Enter ? entered : left;
            target.Clear();
            target.AddRange(particles);
        }

        public struct TriggerModule
        {
            readonly ParticleSystem system;
            internal TriggerModule(ParticleSystem system) { this.system = system; }
            public void SetCollider(int index, Component collider) => system.triggerColliders[index] = collider;
        }

        public struct Particle
        {
            public Color32 startColor;
        }
    }
}
