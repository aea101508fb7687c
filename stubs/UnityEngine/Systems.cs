// Stand-in for Unity's engine services the game calls: Time, Input, Screen, Camera, Physics
// raycasts and 2D boxes, Rigidbody2D, layers, particles, audio, Random, Debug, Resources and
// Application. Written from the game's calls; the start (play/) feeds Input and runs the frames.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// In this stub fixedDeltaTime is the frame's deltaTime, unlike Unity, where it is a fixed
        /// physics step set apart from frame time.
        /// </summary>
        public static float fixedDeltaTime => deltaTime;
        public static double timeAsDouble { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode { None = 0, Escape = 27 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        static bool mouseDown;
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; private set; }
        /// <summary>
        /// In this stub touches is always an empty array, so GetTouch throws for any index, unlike
        /// Unity, where it holds the device's current touches.
        /// </summary>
        public static Touch[] touches => new Touch[0];
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetKey(KeyCode key) => keys.Contains(key);

        /// <summary>The host's touch: the left button goes down this frame at a screen point.</summary>
        public static void Touch(Vector3 screenPoint) { mousePosition = screenPoint; mouseDown = true; }
        /// <summary>The host's key: held for the next frame.</summary>
        public static void HoldKey(KeyCode key) => keys.Add(key);
        internal static void EndFrame() { mouseDown = false; keys.Clear(); }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen here is a fixed 720 by 1280, unlike Unity, which reports the real window
        /// size.
        /// </summary>
        public static int width => 720;
        public static int height => 1280;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 6.4f;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
        public float aspect => (float)Screen.width / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
                c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            var c = transform.position;
            return new Vector3(((w.x - c.x) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width,
                ((w.y - c.y) / (2 * orthographicSize) + 0.5f) * Screen.height, w.z - c.z);
        }

        /// <summary>
        /// The ray here always points along +z from the unprojected point and ignores camera
        /// rotation, unlike Unity, which aims it along the camera's view.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), new Vector3(0, 0, 1));

        /// <summary>Whether a world point lies in this orthographic camera's view.</summary>
        public bool Sees(Vector3 w)
        {
            var c = transform.position;
            return Math.Abs(w.x - c.x) <= orthographicSize * aspect && Math.Abs(w.y - c.y) <= orthographicSize;
        }
    }

    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal bool Contains(Vector3 world)
        {
            var c = transform.TransformPoint(center);
            var s = transform.lossyScale;
            return Math.Abs(world.x - c.x) <= Math.Abs(size.x * s.x) / 2 && Math.Abs(world.y - c.y) <= Math.Abs(size.y * s.y) / 2;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>Hits the nearest enabled box of an active object that holds the ray's point.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            // Unlike Unity's cast along the ray, this stub only tests whether the ray's origin
            // lies inside a box's x and y extent, ignoring direction, distance and box depth, and
            // it takes the hit box with the lowest z.
            var box = Engine.ActiveObjects().SelectMany(go => go.components.OfType<BoxCollider>())
                .Where(b => b.enabled && b.Contains(ray.origin))
                .OrderBy(b => b.transform.position.z).FirstOrDefault();
            hit = new RaycastHit { collider = box };
            return box != null;
        }
    }

    public class Collider2D : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset;
        public Vector2 size = new Vector2(1, 1);

        internal bool Overlaps(BoxCollider2D other)
        {
            var (a, ah) = Box();
            var (b, bh) = other.Box();
            return Math.Abs(a.x - b.x) <= ah.x + bh.x && Math.Abs(a.y - b.y) <= ah.y + bh.y;
        }

        (Vector2 centre, Vector2 half) Box()
        {
            var s = transform.lossyScale;
            var c = transform.TransformPoint(new Vector3(offset.x, offset.y, 0));
            return (c, new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2));
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        public float gravityScale = 1;
        public float drag;

        /// <summary>A force on a body of mass 1 for one physics step, as ForceMode2D.Force.</summary>
        public void AddForce(Vector2 force) => velocity += force * Time.fixedDeltaTime;

        internal void Step(float dt)
        {
            if (isKinematic) return;
            velocity = (velocity + new Vector2(0, -9.81f * gravityScale * dt)) * (1 / (1 + drag * dt));
            transform.position += (Vector3)(velocity * dt);
        }
    }

    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Tutorial" };
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
        public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);
        public static int GetMask(params string[] layerNames) => layerNames.Select(NameToLayer).Where(l => l >= 0).Aggregate(0, (m, l) => m | 1 << l);
    }

    public class ParticleSystem : Component
    {
        public float duration = 1;
    }

    public class ParticleRenderer : Component
    {
        public int sortingOrder;
    }

    public class AudioClip : Object
    {
        public float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        double endsAt;

        public bool isPlaying => Time.timeAsDouble < endsAt;

        /// <summary>Plays silently: the console shows what would sound, unless muted.</summary>
        public void Play()
        {
            endsAt = Time.timeAsDouble + (clip?.length ?? 0);
            if (!mute) Engine.Print("[sound] " + (clip != null ? clip.name : name));
        }
    }

    public static class Random
    {
        static System.Random rng = new System.Random(Seed());

        static int Seed()
        {
            var s = Environment.GetEnvironmentVariable("GAME_SEED");
            return int.TryParse(s, out var seed) ? seed : Environment.TickCount;
        }

        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);

        public static Vector2 insideUnitCircle
        {
            get
            {
                double angle = rng.NextDouble() * 2 * Math.PI, r = Math.Sqrt(rng.NextDouble());
                return new Vector2((float)(r * Math.Cos(angle)), (float)(r * Math.Sin(angle)));
            }
        }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        /// <summary>
        /// Unlike Unity, Debug.Log here writes nothing to the console; it only raises
        /// Application.logMessageReceived.
        /// </summary>
        public static void Log(object message) => Write(message?.ToString(), "", LogType.Log);

        public static void LogError(object message)
        {
            Engine.Print("[error] " + message);
            Write(message?.ToString(), "", LogType.Error);
        }

        public static void LogException(Exception e)
        {
            Engine.Print("[exception] " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
            Write(e.GetType().Name + ": " + e.Message, e.StackTrace, LogType.Exception);
        }

        static void Write(string condition, string stackTrace, LogType type) => Application.RaiseLog(condition, stackTrace, type);
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>The scene registers what the game loads by name.</summary>
        public static void Register(string path, Object asset) => assets[path] = asset;
        public static T Load<T>(string path) where T : Object => assets.TryGetValue(path, out var a) ? a as T : null;
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;

        internal static void RaiseLog(string condition, string stackTrace, LogType type) => logMessageReceived?.Invoke(condition, stackTrace, type);

        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
        /// <summary>Ends the program once the frame is over, after OnApplicationQuit.</summary>
        public static void Quit() => Engine.Quit();
        /// <summary>
        /// OpenURL here only prints the URL, unlike Unity, which opens it.
        /// </summary>
        public static void OpenURL(string url) => Engine.Print("[url] " + url);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads the scene when the current frame ends, as Unity does.</summary>
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
    }
}
