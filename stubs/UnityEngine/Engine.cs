// A stand-in for the Unity engine, not Unity itself: it holds only the types and members that the game's
// scripts call, a frame loop that calls them in Unity's order, and the few host-side calls (class Engine)
// with which examples/Player and the tests play the engine's part. Nothing draws, sounds or simulates
// vehicle physics: objects move only where the host puts them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    // The host side: not Unity's API.
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<string> written = new List<string>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        internal static int frame, levelStartFrame;
        internal static int? pendingLevel;
        internal static Vector2 GuiMouse { get { return new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y); } }

        /// <summary>Builds level i after Application.LoadLevel(i).</summary>
        public static Action<int> LevelLoader;
        /// <summary>The GUI lines of the last frame.</summary>
        public static readonly List<string> GuiLines = new List<string>();

        internal static IEnumerable<GameObject> Live() { return objects.Where(go => go.activeInHierarchy).ToList(); }
        internal static IEnumerable<T> Components<T>() { return Live().SelectMany(go => go.components).OfType<T>(); }
        internal static void Write(string line) { written.Add(line); }

        /// <summary>Empties the scene, time, input and preferences (kept in memory from then on).</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) go.DestroyTree();
            frame = levelStartFrame = 0;
            pendingLevel = null;
            touching.Clear();
            written.Clear();
            GuiLines.Clear();
            Input.SetMouse(new Vector3(), false);
            Input.Clear();
            Input.acceleration = new Vector3();
            Application.loadedLevel = 0;
            Application.platform = RuntimePlatform.WindowsEditor;
            SetScreen(960, 640);
            PlayerPrefs.Use(null);
        }

        /// <summary>Loads level i now, as the first scene.</summary>
        public static void Load(int level)
        {
            pendingLevel = level;
            LoadPending();
        }

        public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
        public static void SetPlatform(RuntimePlatform platform) { Application.platform = platform; }
        public static void SetAcceleration(Vector3 acceleration) { Input.acceleration = acceleration; }
        public static void UsePrefsFile(string path) { PlayerPrefs.Use(path); }
        public static void SetRpm(WheelCollider wheel, float rpm) { wheel.rpm = rpm; }
        public static IEnumerable<string> Prefs() { return PlayerPrefs.Lines(); }

        /// <summary>An object's position, active state, parent, audio, animation, Rigidbody and wheels.</summary>
        public static IEnumerable<string> Describe(GameObject go)
        {
            Transform t = go.transform;
            yield return go.name + " at " + t.position + (go.activeInHierarchy ? ", active" : ", inactive") + (t.parent != null ? ", parent " + t.parent.name : "");
            foreach (Component c in go.components)
            {
                if (c is AudioSource a) yield return "  audio " + a.clip?.name + (a.isPlaying ? " playing" : " stopped") + ", pitch " + a.pitch.ToString("0.00");
                if (c is Animation n) yield return "  animation playing: " + string.Join(", ", n.clips.Where(p => p.Value.playing).Select(p => p.Key));
                if (c is Rigidbody r) yield return "  rigidbody mass " + r.mass + ", centre of mass " + r.centerOfMass;
            }
            foreach (WheelCollider w in Tree(t).SelectMany(x => x.gameObject.components).OfType<WheelCollider>())
                yield return "  wheel " + w.name + ": steer " + w.steerAngle + ", motor " + w.motorTorque + ", brake " + w.brakeTorque + ", rpm " + w.rpm;
        }

        static IEnumerable<Transform> Tree(Transform t) { return new[] { t }.Concat(t.children.SelectMany(Tree)); }
        public static void AddClip(Animation animation, string name, float length) { animation.clips[name] = new AnimationState { length = length }; }

        /// <summary>The mouse in screen coordinates (origin bottom left); Down and Up come from the change of held.</summary>
        public static void SetMouse(float x, float y, bool held) { Input.SetMouse(new Vector3(x, y, 0), held); }
        /// <summary>The fingers of the next frame.</summary>
        public static void SetTouches(params Touch[] touches) { Input.touches = touches; }
        /// <summary>A key pressed in the next frame.</summary>
        public static void PressKey(KeyCode key) { Input.keyDown = key; }

        /// <summary>Sounds, level loads, Debug.Log lines and script errors written since the last call.</summary>
        public static List<string> TakeWritten()
        {
            List<string> lines = written.ToList();
            written.Clear();
            return lines;
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Frame();
        }

        // Start, collisions, Update, animations, OnGUI; then input edges clear, a level load is done
        // and time moves on.
        public static void Frame()
        {
            List<MonoBehaviour> scripts = Components<MonoBehaviour>().ToList();
            foreach (MonoBehaviour b in scripts.Where(b => !b.started))
            {
                if (!Running(b)) continue;
                b.started = true;
                Call(b, "Start", null);
            }
            Collide();
            foreach (MonoBehaviour b in scripts) if (b.started && Running(b)) Call(b, "Update", null);
            foreach (Animation a in Components<Animation>()) a.Advance(Time.deltaTime);
            GuiLines.Clear();
            foreach (MonoBehaviour b in scripts)
            {
                GUI.enabled = true;
                if (b.started && Running(b)) Call(b, "OnGUI", null);
            }
            Input.Clear();
            LoadPending();
            frame++;
        }

        static void LoadPending()
        {
            if (pendingLevel == null) return;
            int level = pendingLevel.Value;
            pendingLevel = null;
            foreach (GameObject go in objects.ToList()) go.DestroyTree();
            touching.Clear();
            levelStartFrame = frame;
            Application.loadedLevel = level;
            LevelLoader?.Invoke(level);
        }

        static bool Running(Behaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        static bool Call(MonoBehaviour b, string method, object value)
        {
            MethodInfo m = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
            if (m == null) return false;
            try
            {
                m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Exception inner = e;
                while (inner is TargetInvocationException && inner.InnerException != null) inner = inner.InnerException;
                Write("error " + b.GetType().Name + "." + method + ": " + inner.GetType().Name + ": " + inner.Message);
            }
            return true;
        }

        // Calls the method on every script of the object; false when none has it.
        internal static bool Send(GameObject go, string method, object value)
        {
            bool found = false;
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) found |= Call(b, method, value);
            return found;
        }

        static GameObject Body(Collider c)
        {
            for (Transform t = c.transform; t != null; t = t.parent)
                if (t.GetComponent<Rigidbody>() != null) return t.gameObject;
            return null;
        }

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            a.Bounds(out Vector3 amin, out Vector3 amax);
            b.Bounds(out Vector3 bmin, out Vector3 bmax);
            return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z;
        }

        static void Collide()
        {
            List<BoxCollider> boxes = Components<BoxCollider>().Where(c => c.enabled).ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    GameObject ba = Body(a), bb = Body(b);
                    if ((ba == null && bb == null) || ba == bb || !Overlap(a, b)) continue;
                    now.Add((a, b));
                    bool stay = touching.Contains((a, b));
                    // Only OnTriggerEnter, OnCollisionEnter and OnCollisionStay are sent here,
                    // unlike Unity, which also sends Exit messages and OnTriggerStay.
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (stay) continue;
                        Send(ba ?? a.gameObject, "OnTriggerEnter", b);
                        Send(bb ?? b.gameObject, "OnTriggerEnter", a);
                        continue;
                    }
                    string message = stay ? "OnCollisionStay" : "OnCollisionEnter";
                    Send(ba ?? a.gameObject, message, new Collision { collider = b, contacts = new[] { new ContactPoint { thisCollider = a, otherCollider = b } } });
                    Send(bb ?? b.gameObject, message, new Collision { collider = a, contacts = new[] { new ContactPoint { thisCollider = b, otherCollider = a } } });
                }
            touching = now;
        }

        // The nearest box along the ray; a box that holds the origin is not hit.
        internal static bool Raycast(Vector3 o, Vector3 d, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit();
            float best = maxDistance;
            foreach (BoxCollider box in Components<BoxCollider>().Where(c => c.enabled))
            {
                box.Bounds(out Vector3 min, out Vector3 max);
                float near = 0, far = float.PositiveInfinity;
                bool inside = true, miss = false;
                float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
                for (int k = 0; k < 3 && !miss; k++)
                {
                    inside &= os[k] > mins[k] && os[k] < maxs[k];
                    if (ds[k] == 0) { miss = os[k] < mins[k] || os[k] > maxs[k]; continue; }
                    float t1 = (mins[k] - os[k]) / ds[k], t2 = (maxs[k] - os[k]) / ds[k];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                    miss = near > far;
                }
                if (miss || inside || near > best) continue;
                best = near;
                hit = new RaycastHit { collider = box, point = o + d * near };
            }
            return hit.collider != null;
        }
    }

    public static class Time
    {
        /// <summary>
        /// In this stub deltaTime is fixed at 1/60 and time counts frames, unlike Unity, where both
        /// follow the real clock; here time stands still between Frame calls.
        /// </summary>
        public static float deltaTime { get { return 1f / 60; } }
        public static float time { get { return Engine.frame / 60f; } }
        public static float timeSinceLevelLoad { get { return (Engine.frame - Engine.levelStartFrame) / 60f; } }
    }

    public enum ScreenOrientation { LandscapeLeft = 3, LandscapeRight = 4 }

    public static class Screen
    {
        public static int width { get; internal set; } = 960;
        public static int height { get; internal set; } = 640;
        public static ScreenOrientation orientation { get; set; }
    }

    public enum KeyCode { None = 0, Escape = 27 }
    public enum TouchPhase { Began, Moved, Stationary, Ended }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static Touch[] touches = new Touch[0];
        internal static KeyCode keyDown;
        static bool held, down, up;
        public static Vector3 mousePosition { get; private set; }
        public static Vector3 acceleration { get; internal set; }
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        /// <summary>
        /// Only button 0 reports here, unlike Unity, which also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        /// <summary>
        /// At most one key can be down in a frame here, unlike Unity, where several can be.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) { return key == keyDown; }

        internal static void SetMouse(Vector3 position, bool pressed)
        {
            mousePosition = position;
            down |= pressed && !held;
            up |= !pressed && held;
            held = pressed;
        }

        internal static void Clear()
        {
            down = up = false;
            keyDown = KeyCode.None;
            touches = new Touch[0];
        }
    }

    public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.WindowsEditor;

        public static void LoadLevel(int index)
        {
            Engine.pendingLevel = index;
            Engine.Write("load level " + index);
        }
    }

    // Kept in memory; Save writes the file that the host named: one a line, key, int or string, value.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        internal static void Use(string path)
        {
            values.Clear();
            file = path;
            if (path == null || !File.Exists(path)) return;
            foreach (string[] f in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(f => f.Length == 3))
                values[f[0]] = f[1] == "int" ? int.Parse(f[2]) : f[2];
        }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }

        public static void Save()
        {
            if (file != null) File.WriteAllLines(file, values.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "string") + "\t" + p.Value));
        }

        internal static IEnumerable<string> Lines() { return values.Select(p => p.Key + " = " + p.Value); }
    }

    public static class Resources
    {
        // A blank placeholder of that type, named by the path: there is no art.
        public static Object Load(string path, Type type)
        {
            // This always gives a new blank asset and never null, unlike Unity, which gives null
            // when no asset exists at the path.
            Object asset = (Object)Activator.CreateInstance(type, true);
            asset.name = path;
            return asset;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Write("log " + message); }
        /// <summary>
        /// This draws nothing, unlike Unity, which draws the line in the scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
    }

    public static class Physics
    {
        /// <summary>
        /// Only enabled BoxColliders are tested here, unlike Unity, which tests every collider
        /// type.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hit) { return Engine.Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity); }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            return Engine.Raycast(origin, direction * (1 / direction.magnitude), out hit, maxDistance);
        }
    }

    // OnGUI runs once a frame here, so every pass is the repaint pass.
    public class Event
    {
        public static Event current = new Event();
        /// <summary>
        /// The type is always Repaint here, unlike Unity, which also calls OnGUI for layout and
        /// input events.
        /// </summary>
        public EventType type { get { return EventType.Repaint; } }
    }

    public enum EventType { Repaint }

    // Each call is written down as a GUI line; Button answers true in the frame where the mouse is
    // released inside its rect while enabled.
    public static class GUI
    {
        public static bool enabled = true;
        public static GUISkin skin;

        /// <summary>
        /// Label, Box and the texture calls only record a line and draw nothing, unlike Unity,
        /// which draws them.
        /// </summary>
        static void Line(string what, string text, Rect rect) { Engine.GuiLines.Add(what + " " + text + " " + rect + (enabled ? "" : " off")); }
        public static void DrawTexture(Rect position, Texture image) { Line("texture", image?.name, position); }
        public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords) { Line("texture", image?.name, position); }
        public static void Label(Rect position, string text) { Line("label", "\"" + text + "\"", position); }
        public static void Box(Rect position, string text) { Line("box", "\"" + text + "\"", position); }

        public static bool Button(Rect position, string text)
        {
            Line("button", text == "" ? skin?.name : "\"" + text + "\"", position);
            return enabled && Input.GetMouseButtonUp(0) && position.Contains(Engine.GuiMouse);
        }
    }
}
