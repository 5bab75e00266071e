// Stand-in for the Unity engine (namespace UnityEngine), which can't run here: only the members that
// the scripts call, with no physics, rendering or sound. Messages, coroutines, components,
// Instantiate, tags and Find, Destroy, SendMessage, Resources and PlayerPrefs behave as Unity's do.
// Two hooks do the host's part: Time.PlayFrame plays one frame, Resources.Put puts an asset at a path.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    /// <summary>
    /// Only this conversion treats a destroyed object as gone; no == is overloaded, so unlike
    /// Unity, obj == null stays false after Destroy.
    /// </summary>
    public class Object {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }

        /// <summary>
        /// Copies a GameObject with every component, each with its own field values; fields that
        /// point at the original or its components point at the copy's.
        /// </summary>
        public static Object Instantiate(Object original) {
            // Only a GameObject can be copied here; passing a component throws
            // InvalidCastException, while Unity's Instantiate also clones a component together
            // with its object.
            GameObject g = (GameObject)original;
            GameObject copy = new GameObject(g.name + "(Clone)") { tag = g.tag, active = g.active };
            var map = new Dictionary<object, object> { { g, copy } };
            copy.components = g.components.Select(c => { var k = (Component)c.MemberwiseClone(); map[c] = k; return k; }).ToList();
            foreach (Component k in copy.components) {
                // Every instance field is copied, private and unserialized ones too, whereas
                // Unity's Instantiate copies only serialized fields; a List or other non-array
                // reference stays shared with the original.
                for (Type t = k.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(k, Remap(f.GetValue(k), map));
                MonoBehaviour b = k as MonoBehaviour;
                // Awake and Start wait for the next Time.PlayFrame here; Unity runs Awake, and
                // OnEnable, inside Instantiate when the copy is active.
                if (b != null) { b.awoken = b.started = false; b.routines = new List<MonoBehaviour.Routine>(); }
            }
            return copy;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
            GameObject copy = (GameObject)Instantiate(original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        static object Remap(object value, Dictionary<object, object> map) {
            object mapped;
            if (value != null && map.TryGetValue(value, out mapped)) return mapped;
            Array array = value as Array;
            if (array == null) return value;
            array = (Array)array.Clone();
            for (int i = 0; i < array.Length; i++) array.SetValue(Remap(array.GetValue(i), map), i);
            return array;
        }

        /// <summary>
        /// Destruction is immediate here: the component leaves GetComponent and the object leaves
        /// Find at once, whereas Unity finishes Destroy after the current update loop; OnDestroy is
        /// never sent.
        /// </summary>
        public static void Destroy(Object obj) {
            Component c = obj as Component;
            GameObject g = obj as GameObject;
            if (c != null) c.gameObject.components.Remove(c);
            if (g != null) { GameObject.scene.Remove(g); g.components.ForEach(k => k.destroyed = true); }
            obj.destroyed = true;
        }

        // No scene is ever unloaded here, so there is nothing to keep the object from.
        public static void DontDestroyOnLoad(Object target) { }
    }

    public class GameObject : Object {
        internal static List<GameObject> scene = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool active = true;
        public string tag = "Untagged";

        public GameObject(string name) {
            this.name = name;
            AddComponent<Transform>();
            scene.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return active; } }
        /// <summary>
        /// Only the flag changes; Unity also sends OnEnable or OnDisable, which this stub never
        /// calls.
        /// </summary>
        public void SetActive(bool value) { active = value; }

        public T AddComponent<T>() where T : Component, new() {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
        // Nothing here is parented, so an object's children are none but itself.
        public T GetComponentInChildren<T>() where T : Component { return GetComponent<T>(); }

        public static GameObject Find(string name) { return scene.FirstOrDefault(g => g.active && g.name == name); }
        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return scene.Where(g => g.active && g.tag == tag).ToArray(); }

        public void SendMessage(string methodName, object value = null) {
            var receivers = components.OfType<MonoBehaviour>().Where(b => b.Method(methodName) != null).ToList();
            if (receivers.Count == 0) Debug.LogError("SendMessage " + methodName + " has no receiver!");
            receivers.ForEach(b => b.Call(methodName, value));
        }
    }

    public class Component : Object {
        public GameObject gameObject;
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal class Routine { public IEnumerator body; public float wait; public int frame; }
        internal bool awoken, started;
        internal List<Routine> routines = new List<Routine>();

        internal bool Live { get { return enabled && !destroyed && gameObject.active; } }

        public static void print(object message) { Debug.Log(message); }

        internal MethodInfo Method(string name) {
            return GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        internal object Call(string name, object value = null) {
            MethodInfo m = Method(name);
            if (m == null) return null;
            return m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
        }

        /// <summary>Runs the routine at once up to its first yield.</summary>
        public void StartCoroutine(IEnumerator routine) {
            Routine r = new Routine { body = routine };
            routines.Add(r);
            Step(r);
        }

        public void StartCoroutine(string methodName) {
            if (Method(methodName) == null) Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
            else StartCoroutine((IEnumerator)Call(methodName));
        }

        void Step(Routine r) {
            if (!r.body.MoveNext()) { routines.Remove(r); return; }
            WaitForSeconds w = r.body.Current as WaitForSeconds;
            r.wait = w != null ? w.seconds : 0;
            r.frame = Time.frameCount;
        }

        // null and WaitForFixedUpdate resume next frame, WaitForSeconds once that much time has passed.
        internal void Tick() {
            foreach (Routine r in routines.ToArray()) {
                if (r.frame == Time.frameCount || !Live) continue;
                r.wait -= Time.deltaTime;
                if (r.wait <= 0) Step(r);
            }
        }
    }

    public static class Time {
        public static float deltaTime;
        internal static int frameCount;

        static MonoBehaviour[] Live() {
            return GameObject.scene.Where(g => g.active).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.Live).ToArray();
        }

        /// <summary>
        /// Host hook: plays one frame of the given length. Awake then Start once (a Start that
        /// returns IEnumerator runs as a coroutine), then Update, coroutines and LateUpdate.
        /// </summary>
        public static void PlayFrame(float seconds) {
            deltaTime = seconds;
            frameCount++;
            // A disabled behaviour is skipped, unlike Unity, which calls Awake on an active
            // object's scripts even when they are disabled.
            foreach (MonoBehaviour b in Live()) if (!b.awoken) { b.awoken = true; b.Call("Awake"); }
            foreach (MonoBehaviour b in Live()) if (b.awoken && !b.started && b.Live) {
                b.started = true;
                IEnumerator start = b.Call("Start") as IEnumerator;
                if (start != null) b.StartCoroutine(start);
            }
            foreach (MonoBehaviour b in Live()) if (b.started && b.Live) b.Call("Update");
            foreach (MonoBehaviour b in Live()) if (b.started) b.Tick();
            foreach (MonoBehaviour b in Live()) if (b.started && b.Live) b.Call("LateUpdate");
        }
    }

    public class Transform : Component {
        public Vector3 position;
        public Quaternion rotation = new Quaternion(0, 0, 0, 1);
        public Vector3 localScale = new Vector3(1, 1, 1);
        // Nothing here is parented, so local values are the world ones.
        public Vector3 localPosition { get { return position; } set { position = value; } }
        public Quaternion localRotation { get { return rotation; } set { rotation = value; } }
        public Vector3 localEulerAngles { set { rotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }
    }

    public struct Vector3 {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
    }

    public struct Quaternion {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        // Rotates about z, then x, then y, as Unity does.
        public static Quaternion Euler(Vector3 euler) {
            return Axis(euler.y, new Vector3(0, 1, 0)) * Axis(euler.x, new Vector3(1, 0, 0)) * Axis(euler.z, new Vector3(0, 0, 1));
        }

        static Quaternion Axis(float degrees, Vector3 axis) {
            float s = Mathf.Sin(degrees * Mathf.Deg2Rad / 2);
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, Mathf.Cos(degrees * Mathf.Deg2Rad / 2));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) {
            return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                                  a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                                  a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                                  a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v) {
            Vector3 u = new Vector3(q.x, q.y, q.z), t = Cross(u, v) * 2;
            return v + t * q.w + Cross(u, t);
        }

        static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
    }

    public static class Mathf {
        public const float Deg2Rad = (float)(Math.PI / 180), Rad2Deg = (float)(180 / Math.PI);
        public static float Cos(float f) { return (float)Math.Cos(f); }
        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
    }

    public static class Debug {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Resources {
        static Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>Host hook: puts an asset at a path; a GameObject leaves the scene, as a prefab does.</summary>
        public static void Put(string path, Object asset) {
            assets[path] = asset;
            GameObject.scene.Remove(asset as GameObject);
        }

        public static Object Load(string path, Type systemTypeInstance) {
            Object asset;
            assets.TryGetValue(path, out asset);
            GameObject g = asset as GameObject;
            if (g != null && typeof(Component).IsAssignableFrom(systemTypeInstance))
                return g.components.FirstOrDefault(systemTypeInstance.IsInstanceOfType);
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }
    }

    public static class PlayerPrefs {
        /// <summary>
        /// Held in memory only and for ints only; Unity's PlayerPrefs keep values on disk between
        /// runs.
        /// </summary>
        static Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue) { int v; return ints.TryGetValue(key, out v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { ints[key] = value; }
    }

    public class WaitForSeconds {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForFixedUpdate { }

    public class SerializeField : Attribute { }

    public class AudioSource : Behaviour {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop, whereas Unity's turns false when the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Collision {
        public Collider collider;
        public ContactPoint[] contacts;
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct ContactPoint {
        public Vector3 point;
    }

    public class Collider : Behaviour { }
    public class Renderer : Behaviour { }
    public class Light : Behaviour { }
    public class NavMeshAgent : Behaviour { }
    public class HingeJoint : Component { }

    public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

    public class Rigidbody : Component {
        public RigidbodyConstraints constraints;
    }

    public class ParticleEmitter : Component {
        public bool emit;
    }

    public class ParticleSystem : Component {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class LineRenderer : Renderer {
        /// <summary>
        /// Always two points and no positionCount; an index above 1 throws, where Unity's line
        /// takes as many points as its count.
        /// </summary>
        Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public Vector3 GetPosition(int index) { return positions[index]; }
    }

    public struct Ray {
        public Vector3 origin, direction;
    }

    public struct RaycastHit { }

    public struct LayerMask {
        // Unity's built-in layers; a name that no layer has adds nothing to the mask.
        static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        public static int GetMask(params string[] layerNames) {
            return layerNames.Select(n => Array.IndexOf(layers, n)).Where(i => i >= 0).Sum(i => 1 << i);
        }
    }

    public class TextMesh : Component {
        public string text;
        public int fontSize;
    }

    public class Animator : Behaviour {
        string[] trueBools = new string[0];
        /// <summary>
        /// Any name is accepted; Unity warns when the Animator has no parameter of that name.
        /// </summary>
        public void SetBool(string name, bool value) { trueBools = trueBools.Where(n => n != name).Concat(value ? new[] { name } : new string[0]).ToArray(); }
        public bool GetBool(string name) { return trueBools.Contains(name); }
    }
}

namespace UnityEngine.UI {
    public class Text : Behaviour {
        public string text;
    }
}
