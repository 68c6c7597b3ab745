// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour): a destroyed object compares equal to null, Instantiate copies a whole
// tree, Destroy waits for the end of the frame. Plain: only what the game's scripts and the
// example's host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661 // == and != follow the engine; Equals stays reference equality
    /// <summary>
    /// Instantiate first maps every original object and component to its copy and only then copies
    /// fields, so references inside the tree point into the copy; Destroy only queues the object
    /// with a due time on Engine's list. Unlike Unity, the copy shares some objects with the
    /// original, and Find, tag lookups and SendMessage skip checks that Unity makes.
    /// </summary>
    public class Object
    {
        [NonSerialized] internal bool destroyed;

        public string name { get; set; }

        static bool Dead(Object o) { return (object)o == null || o.destroyed; }

        public static bool operator ==(Object a, Object b) { return Dead(a) ? Dead(b) : (object)a == (object)b; }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Dead(o); }

        public static T Instantiate<T>(T original) where T : Object
        {
            Transform t = Root(original).transform;
            return Clone(original, null, t.position, t.rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Clone(original, null, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return Clone(original, parent, position, rotation);
        }

        public static void Destroy(Object obj) { Destroy(obj, 0); }

        public static void Destroy(Object obj, float t)
        {
            if (obj) Engine.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectOfType(typeof(T)) as T; }

        public static Object FindObjectOfType(Type type)
        {
            foreach (Component c in Engine.Components())
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (Component c in Engine.Components())
                if (c is T t) found.Add(t);
            return found.ToArray();
        }

        static GameObject Root(Object o) { return o as GameObject ?? ((Component)o).gameObject; }

        // The copy points every field that refers into the copied tree at the copy.
        static T Clone<T>(T original, Transform parent, Vector3 position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<object, object>();
            GameObject copy = CopyTree(Root(original), map);
            foreach (KeyValuePair<object, object> pair in map)
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
            copy.name += "(Clone)";
            copy.transform.SetParent(parent);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Wake(copy);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            var go = new GameObject(source.name);
            go.tag = source.tag;
            go.active = source.activeSelf;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
                if (!(c is Transform)) map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, map).transform.SetParent(go.transform);
            return go;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (t.Assembly == typeof(Object).Assembly || f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                        f.SetValue(to, Copy(f.GetValue(from), map));
        }

        static object Copy(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (value is Object) return map.TryGetValue(value, out object mapped) ? mapped : value;
            Type t = value.GetType();
            if (t.IsArray)
            {
                var array = (Array)value;
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Copy(array.GetValue(i), map), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value) list.Add(Copy(item, map));
                return list;
            }
            if (t.IsClass && t.Assembly != typeof(object).Assembly && t.IsDefined(typeof(SerializableAttribute), false))
            {
                object copy = RuntimeHelpers.GetUninitializedObject(t);
                CopyFields(value, copy, map);
                return copy;
            }
            // Any other reference type, such as a Dictionary or a delegate, is shared with the
            // original. Unity does not serialize those, so its clone keeps the value its own field
            // initializer gave.
            return value;
        }
    }

#pragma warning restore CS0660, CS0661

    public class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool active = true;

        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = (Transform)Attach(new Transform());
            Engine.objects.Add(this);
            foreach (Type t in components) AddComponent(t);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            Engine.Switch(this, was);
        }

        public bool CompareTag(string tag) { return this.tag == tag; }

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = Attach((Component)Activator.CreateInstance(type, true));
            Engine.Wake(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t && !c.destroyed) return t;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (Component c in components)
                if (c is T t && !c.destroyed) found.Add(t);
            return found.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        /// <summary>This object and its active children, depth first.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>(GetComponents<T>());
            foreach (Transform child in transform.children)
                if (child.gameObject.activeSelf) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
            return found.ToArray();
        }

        /// <summary>Calls the method on every script of this object that has it; value is converted to its parameter.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            // Unity sends no message to an inactive object; here every MonoBehaviour of the object
            // gets it, whether the object is active or not.
            foreach (Component c in components.ToArray())
            {
                MethodInfo m = Engine.Method(c.GetType(), methodName, -1);
                if (!(c is MonoBehaviour) || m == null) continue;
                ParameterInfo[] p = m.GetParameters();
                received = true;
                Engine.Call(c, m, p.Length == 0 ? null : new[] { value == null ? null : Convert.ChangeType(value, p[0].ParameterType) });
            }
            if (!received) Console.WriteLine("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>The first object of the scene with this name, active ones first.</summary>
        public static GameObject Find(string name)
        {
            // Unity's GameObject.Find returns only active objects and accepts a path with '/'.
            // Here an inactive match is returned when no active one exists, and the name is
            // compared whole.
            GameObject inactive = null;
            foreach (GameObject go in Engine.objects)
                if (go.name == name)
                {
                    if (go.activeInHierarchy) return go;
                    if (inactive == null) inactive = go;
                }
            return inactive;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // Unity throws for a tag that is not defined; here an unknown tag gives an empty
            // array, and null from FindGameObjectWithTag.
            return Engine.objects.FindAll(go => go.activeInHierarchy && go.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject owner;
        [NonSerialized] internal bool awoken, started, onEnabled;

        public GameObject gameObject { get { return owner; } internal set { owner = value; } }
        public Transform transform { get { return owner.transform; } }
        public string tag { get { return owner.tag; } }
        public new string name { get { return owner.name; } }

        public bool CompareTag(string tag) { return owner.CompareTag(tag); }
        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                Engine.Toggle(this);
            }
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal float wakeTime;
        internal int frame;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Console.WriteLine("Coroutine couldn't be started because the game object '" + gameObject.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { routine = routine, owner = this };
            Engine.coroutines.Add(c);
            Engine.Resume(c);
            return c;
        }

        public void StopCoroutine(Coroutine routine) { routine.done = true; }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
