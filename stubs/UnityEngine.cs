// Stand-in for the Unity engine (UnityEngine): only the members that src/, the start and the tests call.
// It keeps one scene of objects and runs their lifecycle as Unity's player does (Player); it draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using UnityEngine.Events;

namespace UnityEngine {
    [AttributeUsage (AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class RangeAttribute : Attribute {
        public RangeAttribute (float min, float max) { }
    }

    public class CreateAssetMenuAttribute : Attribute {
        public string fileName, menuName;
        public int order;
    }

    public class UnityException : Exception {
        public UnityException (string message) : base (message) { }
    }

    public enum KeyCode { LeftShift, RightShift }

    public static class Mathf {
        public static float Max (float a, float b) => Math.Max (a, b);
        /// <summary>
        /// Math.Clamp throws ArgumentException when min exceeds max, while Unity's Mathf.Clamp
        /// never throws.
        /// </summary>
        public static float Clamp (float value, float min, float max) => Math.Clamp (value, min, max);
        public static float Round (float f) => MathF.Round (f);
    }

    public struct Vector2 {
        public float x, y;
        public Vector2 (float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2 (0f, 0f);
        public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
        public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0f);
    }

    public struct Vector3 {
        public float x, y, z;
        public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3 (0f, 0f, 0f);
        public static Vector3 one => new Vector3 (1f, 1f, 1f);
        public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
    }

    public struct Vector3Int {
        public int x, y, z;
        public Vector3Int (int x, int y, int z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Quaternion {
        public static Quaternion identity => new Quaternion ();
    }

    public struct Color {
        public float r, g, b, a;
        public Color (float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color black => new Color (0f, 0f, 0f, 1f);
    }

    public struct Rect {
        public float xMin, yMin, xMax, yMax;
        public Rect (float x, float y, float width, float height) {
            xMin = x; yMin = y; xMax = x + width; yMax = y + height;
        }
    }

    /// <summary>Input as the host sets it between frames.</summary>
    public static class Input {
        static readonly HashSet<int> held = new HashSet<int> (), down = new HashSet<int> ();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode> ();

        /// <summary>
        /// Settable here so the host can place the pointer; in Unity, Input.mousePosition is
        /// read-only.
        /// </summary>
        public static Vector3 mousePosition { get; set; }
        /// <summary>Lasts one frame.</summary>
        public static Vector2 mouseScrollDelta { get; set; }
        public static bool GetMouseButtonDown (int button) => down.Contains (button);
        public static bool GetMouseButton (int button) => held.Contains (button);
        public static bool GetKey (KeyCode key) => keys.Contains (key);

        public static void SetMouseButton (int button, bool isDown) {
            if (!isDown) {
                held.Remove (button);
            }
            else if (held.Add (button)) {
                down.Add (button);
            }
        }
        public static void SetKey (KeyCode key, bool isDown) {
            if (isDown) {
                keys.Add (key);
            }
            else {
                keys.Remove (key);
            }
        }
        internal static void EndFrame () {
            down.Clear ();
            mouseScrollDelta = Vector2.zero;
        }
        internal static void Reset () {
            held.Clear ();
            keys.Clear ();
            mousePosition = Vector3.zero;
            EndFrame ();
        }
    }

    public class Object {
        public virtual string name { get; set; }

        /// <summary>
        /// Copies a GameObject with its children and components: references inside the copied
        /// hierarchy, and listeners aimed at its components, point at the copies.
        /// </summary>
        public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object {
            Dictionary<object, object> copies = new Dictionary<object, object> (ReferenceEqualityComparer.Instance);
            // Only a GameObject can be copied here, and a Component throws InvalidCastException,
            // while Unity also instantiates a component together with its object.
            GameObject copy = Shell ((GameObject) (Object) original, copies);
            foreach (KeyValuePair<object, object> pair in copies.ToArray ()) {
                if (pair.Key is Component && !(pair.Key is Transform)) {
                    foreach (FieldInfo field in Player.SerializedFields (pair.Key.GetType ())) {
                        field.SetValue (pair.Value, Clone (field.GetValue (pair.Key), copies));
                    }
                }
            }
            copy.transform.position = position;
            Player.WakeHierarchy (copy);
            return (T) (Object) copy;
        }
        static GameObject Shell (GameObject original, Dictionary<object, object> copies) {
            // The copy and its children keep the original names, while Unity appends '(Clone)' to
            // the root copy's name.
            GameObject copy = new GameObject (original.name);
            copy.active = original.active;
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (Component component in original.components) {
                copies[component] = copy.Attach (component.GetType ());
            }
            for (int i = 0; i < original.transform.childCount; i++) {
                Shell (original.transform.GetChild (i).gameObject, copies).transform.SetParent (copy.transform);
            }
            return copy;
        }
        static object Clone (object value, Dictionary<object, object> copies) {
            if (value == null || value is string || value.GetType ().IsValueType) {
                return value;
            }
            if (copies.TryGetValue (value, out object copy)) {
                return copy;
            }
            if (value is Delegate call) {
                return call.Target != null && copies.TryGetValue (call.Target, out object target)
                    ? Delegate.CreateDelegate (call.GetType (), target, call.Method) : call;
            }
            if (value is Array array) {
                Array arrayCopy = (Array) array.Clone ();
                for (int i = 0; i < array.Length; i++) {
                    arrayCopy.SetValue (Clone (array.GetValue (i), copies), i);
                }
                return arrayCopy;
            }
            if (value is IList list) {
                IList listCopy = (IList) Activator.CreateInstance (value.GetType ());
                foreach (object item in list) {
                    listCopy.Add (Clone (item, copies));
                }
                return listCopy;
            }
            if (value is Object || !(value.GetType ().IsDefined (typeof (SerializableAttribute), false) || value is UnityEventBase)) {
                return value;
            }
            object objectCopy = RuntimeHelpers.GetUninitializedObject (value.GetType ());
            foreach (FieldInfo field in Player.SerializedFields (value.GetType ())) {
                field.SetValue (objectCopy, Clone (field.GetValue (value), copies));
            }
            return objectCopy;
        }

        /// <summary>Acts at once: OnDestroy runs and the object leaves its parent.</summary>
        public static void Destroy (Object obj) {
            // Only a GameObject can be destroyed here; passing a Component throws
            // InvalidCastException, while Unity's Destroy removes just that component.
            GameObject gameObject = (GameObject) obj;
            while (gameObject.transform.childCount > 0) {
                Destroy (gameObject.transform.GetChild (0).gameObject);
            }
            // Unity calls OnDisable before OnDestroy on an enabled, active object; this stub calls
            // only OnDestroy.
            foreach (Component component in gameObject.components) {
                Player.components.Remove (component);
                if (component.awoken) {
                    Player.Call (component, "OnDestroy");
                }
            }
            Player.objects.Remove (gameObject);
            gameObject.transform.SetParent (null);
        }

        public static T FindObjectOfType<T> () where T : Object {
            return Player.components.OfType<T> ().FirstOrDefault (c => (c as Component).gameObject.activeInHierarchy);
        }
    }

    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component> ();
        internal bool active = true;

        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject (string name, params Type[] components) {
            this.name = name;
            transform = new Transform { gameObject = this };
            Player.objects.Add (this);
            foreach (Type type in components) {
                AddComponent (type);
            }
        }

        /// <summary>The first active object of that name.</summary>
        public static GameObject Find (string name) {
            // Matches the whole name only; Unity's GameObject.Find also takes a path with '/'
            // through parents.
            return Player.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
        }

        public T AddComponent<T> () where T : Component => (T) AddComponent (typeof (T));
        public Component AddComponent (Type type) {
            Component component = Attach (type);
            if (Player.loaded && activeInHierarchy) {
                Player.Wake (component);
            }
            return component;
        }
        /// <summary>Adds without waking; serialized events, arrays and lists start empty.</summary>
        internal Component Attach (Type type) {
            Component component = (Component) Activator.CreateInstance (type);
            component.gameObject = this;
            components.Add (component);
            Player.components.Add (component);
            foreach (FieldInfo field in Player.SerializedFields (type)) {
                if (field.GetValue (component) == null && (typeof (UnityEventBase).IsAssignableFrom (field.FieldType) || typeof (IList).IsAssignableFrom (field.FieldType))) {
                    field.SetValue (component, field.FieldType.IsArray ? Array.CreateInstance (field.FieldType.GetElementType (), 0) : Activator.CreateInstance (field.FieldType));
                }
            }
            return component;
        }

        public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

        /// <summary>Activating wakes the objects that come active, or runs OnEnable again.</summary>
        public void SetActive (bool value) {
            bool wasActive = activeInHierarchy;
            // Deactivating calls no OnDisable here, unlike Unity.
            active = value;
            if (!wasActive) {
                Player.WakeHierarchy (this);
            }
        }
    }

    public class Component : Object {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T> () => gameObject.GetComponent<T> ();
    }

    public class MonoBehaviour : Component { }

    public class Transform : Component {
        readonly List<Transform> children = new List<Transform> ();

        public Transform parent { get; private set; }
        /// <summary>Kept as given: no renderer reads it through the hierarchy.</summary>
        public Vector3 position { get; set; }
        public int childCount => children.Count;

        public Transform GetChild (int index) => children[index];
        public Transform Find (string name) => children.FirstOrDefault (c => c.name == name);
        public int GetSiblingIndex () => parent == null ? 0 : parent.children.IndexOf (this);
        /// <summary>
        /// worldPositionStays is ignored, because position here is not tied to the parent.
        /// </summary>
        public void SetParent (Transform parent, bool worldPositionStays = true) {
            this.parent?.children.Remove (this);
            this.parent = parent;
            parent?.children.Add (this);
        }
    }

    public class ScriptableObject : Object {
        /// <summary>
        /// No Awake or OnEnable runs on the new instance here, unlike Unity's
        /// ScriptableObject.CreateInstance.
        /// </summary>
        public static T CreateInstance<T> () where T : ScriptableObject => Activator.CreateInstance<T> ();
    }

    /// <summary>An orthographic camera over a screen of 1200 x 800 pixels.</summary>
    public class Camera : Component {
        const float ScreenWidth = 1200f, ScreenHeight = 800f;

        public float orthographicSize = 5f;
        public float aspect => ScreenWidth / ScreenHeight;
        /// <summary>
        /// Any active Camera counts here, the first one added, while Unity's Camera.main is the
        /// first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => FindObjectOfType<Camera> ();

        public Vector3 ScreenToWorldPoint (Vector3 position) {
            float unitsPerPixel = 2f * orthographicSize / ScreenHeight;
            Vector3 cam = transform.position;
            return new Vector3 (cam.x + (position.x - ScreenWidth / 2f) * unitsPerPixel,
                cam.y + (position.y - ScreenHeight / 2f) * unitsPerPixel, cam.z + position.z);
        }
    }

    public class Grid : Component {
        public Vector3 cellSize = Vector3.one;

        public Vector3Int WorldToCell (Vector3 position) {
            return new Vector3Int ((int) MathF.Floor (position.x / cellSize.x), (int) MathF.Floor (position.y / cellSize.y),
                (int) MathF.Floor (position.z / cellSize.z));
        }
    }

    public static class Resources {
        /// <summary>Reads Resources/path.asset beside the program, in Unity's asset text.</summary>
        public static T Load<T> (string path) where T : Object {
            string file = Path.Combine (AppContext.BaseDirectory, "Resources", path + ".asset");
            if (!File.Exists (file)) {
                return null;
            }
            T asset = Activator.CreateInstance<T> ();
            foreach (string line in File.ReadAllLines (file)) {
                Match entry = Regex.Match (line, @"^\s*(\w+): (.*)$");
                FieldInfo field = typeof (T).GetField (entry.Groups[1].Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (entry.Success && field != null) {
                    field.SetValue (asset, Parse (field.FieldType, entry.Groups[2].Value.Trim ()));
                }
            }
            return asset;
        }
        static object Parse (Type type, string text) {
            if (type == typeof (Color)) {
                float[] c = Regex.Matches (text, @"-?[\d.]+").Select (m => float.Parse (m.Value, CultureInfo.InvariantCulture)).ToArray ();
                return new Color (c[0], c[1], c[2], c[3]);
            }
            if (type == typeof (bool)) {
                return text != "0";
            }
            return Convert.ChangeType (text, type, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// The host's part, which Unity's player does: one scene, its frames, and the lifecycle
    /// methods found by name.
    /// </summary>
    public static class Player {
        internal static readonly List<GameObject> objects = new List<GameObject> ();
        internal static readonly List<Component> components = new List<Component> ();
        internal static bool loaded;

        public static void NewScene () {
            objects.Clear ();
            components.Clear ();
            loaded = false;
            Input.Reset ();
        }

        /// <summary>The first frame wakes the objects built so far, as a scene loads.</summary>
        public static void Frame () {
            if (!loaded) {
                loaded = true;
                foreach (Component component in components.ToArray ()) {
                    if (!component.awoken && component.gameObject.activeInHierarchy) {
                        Wake (component);
                    }
                }
            }
            // This stub runs no LateUpdate, which Unity calls after every Update each frame.
            foreach (Component component in Live ()) {
                if (!component.started) {
                    component.started = true;
                    Call (component, "Start");
                }
            }
            foreach (Component component in Live ()) {
                Call (component, "Update");
            }
            Input.EndFrame ();
        }
        static IEnumerable<Component> Live () {
            return components.ToArray ().Where (c => components.Contains (c) && c.gameObject.activeInHierarchy);
        }

        internal static void Wake (Component component) {
            if (!component.awoken) {
                component.awoken = true;
                Call (component, "Awake");
            }
            Call (component, "OnEnable");
        }
        internal static void WakeHierarchy (GameObject gameObject) {
            if (!loaded || !gameObject.activeInHierarchy) {
                return;
            }
            foreach (Component component in gameObject.components.ToArray ()) {
                Wake (component);
            }
            for (int i = 0; i < gameObject.transform.childCount; i++) {
                WakeHierarchy (gameObject.transform.GetChild (i).gameObject);
            }
        }

        internal static void Call (Component component, string method) {
            for (Type type = component.GetType (); type != typeof (Component); type = type.BaseType) {
                MethodInfo found = type.GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (found != null) {
                    found.Invoke (component, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }

        /// <summary>The fields Unity serializes: public or [SerializeField], of the type and its bases.</summary>
        internal static IEnumerable<FieldInfo> SerializedFields (Type type) {
            for (Type t = type; t != typeof (Component) && t != typeof (object); t = t.BaseType) {
                foreach (FieldInfo field in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    if ((field.IsPublic || field.IsDefined (typeof (SerializeField))) && !field.IsDefined (typeof (NonSerializedAttribute))) {
                        yield return field;
                    }
                }
            }
        }
    }
}
