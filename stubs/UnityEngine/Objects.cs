// Part of the stand-in for the Unity engine (not Unity itself): objects, components and blank assets.
// Nothing here draws, sounds or simulates physics.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        /// <summary>
        /// Takes effect at once here: a component leaves its object's list, and a game object
        /// leaves its parent and the scene with all its children, while Unity destroys the object
        /// after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else if (obj is GameObject go)
            {
                go.transform.parent?.children.Remove(go.transform);
                go.DestroyTree();
            }
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            return Engine.Live().SelectMany(go => go.components).Where(type.IsInstanceOfType).ToArray();
        }

        public static implicit operator bool(Object obj) { return obj != null && !obj.destroyed; }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        /// <summary>
        /// Only records the flag and runs no script, while Unity's SetActive calls OnEnable or
        /// OnDisable on the affected scripts.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }
        internal bool activeInHierarchy { get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        internal void DestroyTree()
        {
            destroyed = true;
            Engine.objects.Remove(this);
            foreach (Component c in components) c.destroyed = true;
            foreach (Transform child in transform.children) child.gameObject.DestroyTree();
        }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public Animation animation { get { return GetComponent<Animation>(); } }
        public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

        public void SendMessage(string methodName, object value)
        {
            if (!Engine.Send(this, methodName, value)) Debug.Log("SendMessage " + methodName + " has no receiver on " + name);
        }

        public static GameObject Find(string name) { return Engine.Live().FirstOrDefault(go => go.name == name); }
        /// <summary>
        /// Returns null when no live object carries the tag, whatever the tag, while Unity throws
        /// for a tag that is not defined in its tag list.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return Engine.Live().FirstOrDefault(go => go.tag == tag); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public Component GetComponent(string type) { return gameObject.GetComponent(type); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field, so setting it runs nothing, while Unity's enabled property calls OnEnable
        /// or OnDisable on a MonoBehaviour as it changes.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        // Setting the parent keeps the world position and rotation, as Unity does.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        internal Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        internal Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition); }
            set
            {
                if (parent == null) { localPosition = value; return; }
                Vector3 s = parent.lossyScale;
                localPosition = Vector3.Scale(Quaternion.Inverse(parent.rotation) * (value - parent.position), new Vector3(1 / s.x, 1 / s.y, 1 / s.z));
            }
        }

        public Transform GetChild(int index) { return children[index]; }
        public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
    }

    // One model: a perspective camera at its transform, looking along +z of its rotation, 60 degrees of
    // vertical field of view, over the whole screen.
    public class Camera : Behaviour
    {
        static float Focal { get { return Screen.height / 2f / (float)Math.Tan(Math.PI / 6); } }

        public static Camera main { get { return Engine.Components<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); } }
        public static Camera[] allCameras { get { return Engine.Components<Camera>().Where(c => c.enabled).ToArray(); } }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(Screen.width / 2f + p.x / p.z * Focal, Screen.height / 2f + p.y / p.z * Focal, p.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 p = new Vector3((position.x - Screen.width / 2f) * position.z / Focal, (position.y - Screen.height / 2f) * position.z / Focal, position.z);
            return transform.position + transform.rotation * p;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 d = new Vector3((position.x - Screen.width / 2f) / Focal, (position.y - Screen.height / 2f) / Focal, 1);
            return new Ray(transform.position, transform.rotation * d);
        }
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;
    }

    // A box, axis aligned, at its transform's position + center, its size times the lossy scale.
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal void Bounds(out Vector3 min, out Vector3 max)
        {
            Vector3 c = transform.position + center, s = Vector3.Scale(size, transform.lossyScale);
            Vector3 half = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) * 0.5f;
            min = c - half;
            max = c + half;
        }
    }

    // No physics: rpm is what the host sets.
    public class WheelCollider : Collider
    {
        public float steerAngle, motorTorque, brakeTorque;
        public float rpm { get; internal set; }
    }

    public struct WheelHit { }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 centerOfMass;
    }

    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts;
    }

    public struct ContactPoint
    {
        public Collider thisCollider, otherCollider;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class GUITexture : Behaviour
    {
        public Rect pixelInset;
    }

    // Blank placeholders: a name and a size, no pixels and no samples.
    public class Sprite : Object
    {
        public Rect rect;
        public Sprite(float width, float height) { rect = new Rect(0, 0, width, height); }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        internal Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class AudioClip : Object { }

    public enum FontStyle { Normal, Bold }

    public class GUIStyleState
    {
        public Texture2D background;
    }

    public class GUIStyle
    {
        public int fontSize;
        public FontStyle fontStyle;
        public GUIStyleState normal = new GUIStyleState();
    }

    public class GUISkin : Object
    {
        public GUIStyle label = new GUIStyle();
        public GUIStyle button = new GUIStyle();
    }

    public enum WrapMode { Default, Once }

    public class AnimationState
    {
        public WrapMode wrapMode;
        public int layer;
        public float length;
        internal float time;
        internal bool playing;
    }

    // A clip that the host added plays for its length, then stops.
    public class Animation : Behaviour
    {
        internal readonly Dictionary<string, AnimationState> clips = new Dictionary<string, AnimationState>();

        public AnimationState this[string name] { get { return clips.TryGetValue(name, out AnimationState s) ? s : null; } }

        /// <summary>
        /// Restarts only the named clip and returns nothing, while Unity's Play returns a bool and
        /// by default stops the other clips on the same layer; here those keep running.
        /// </summary>
        public void Play(string name)
        {
            AnimationState s = this[name];
            if (s == null) { Debug.Log("Animation " + name + " not found on " + gameObject.name); return; }
            s.time = 0;
            s.playing = true;
        }

        public bool IsPlaying(string name) { return this[name] != null && this[name].playing; }

        internal void Advance(float dt)
        {
            foreach (AnimationState s in clips.Values.Where(s => s.playing))
            {
                s.time += dt;
                s.playing = s.time < s.length;
            }
        }
    }

    public enum AudioRolloffMode { Logarithmic, Linear }

    // Nothing sounds: each start is written down for the host.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake = true, loop;
        public AudioRolloffMode rolloffMode;
        public float volume = 1, pitch = 1;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; Engine.Write("sound " + gameObject.name + ": " + clip?.name); }
        public void PlayDelayed(float delay) { isPlaying = true; Engine.Write("sound " + gameObject.name + ": " + clip?.name + " after " + delay + " s"); }
        public void PlayOneShot(AudioClip oneShot) { Engine.Write("sound " + gameObject.name + ": " + oneShot?.name); }
        public void Stop() { isPlaying = false; }
    }

    public class WaitForSeconds
    {
        /// <summary>
        /// The delay is dropped, so nothing can wait on it, while in Unity yielding this suspends a
        /// coroutine for that many seconds of scaled time.
        /// </summary>
        public WaitForSeconds(float seconds) { }
    }
}
