// Stand-in for the Unity engine's player loop, with the host side that the engine's player would
// hold: the example and the tests register the scenes (Engine.AddScene) and let frames pass
// (Engine.Step). Scripts' messages (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate,
// OnDisable, OnDestroy, OnTrigger*) are found by reflection and called in the engine's order.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Each frame advances Time, runs pending Starts, then as many FixedUpdate and physics steps as
    /// the stored scaled time covers, then Update, coroutines, LateUpdate and due destroys, and
    /// only after that a requested scene load. Messages are looked up by name through a reflection
    /// cache, and exceptions they throw are caught and printed.
    /// </summary>
    public static class Engine
    {
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static int sceneIndex = -1;
        static int requestedScene = -1;
        static bool loading, inFrame;
        static float fixedTime;

        /// <summary>Adds a scene to the build settings (or replaces the one of that name); its index is its order.</summary>
        public static void AddScene(string name, Action build)
        {
            int i = scenes.FindIndex(s => s.Key == name);
            if (i >= 0) scenes[i] = new KeyValuePair<string, Action>(name, build);
            else scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        internal static int SceneCount { get { return scenes.Count; } }
        internal static string SceneName { get { return sceneIndex < 0 ? "" : scenes[sceneIndex].Key; } }
        internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }

        /// <summary>Loads at the end of the frame, or at once when no frame is running.</summary>
        internal static void RequestScene(int index)
        {
            requestedScene = index;
            if (!inFrame) LoadRequested();
        }

        /// <summary>Lets frames pass, each frameTime seconds of real time.</summary>
        public static void Step(int frames, float frameTime = 0.02f)
        {
            for (int i = 0; i < frames; i++) Frame(frameTime);
        }

        static void Frame(float frameTime)
        {
            inFrame = true;
            Time.frameCount++;
            Time.unscaledDeltaTime = frameTime;
            Time.realtimeSinceStartup += frameTime;
            float delta = frameTime * Time.timeScale;
            Time.time += delta;
            RunStarts();
            fixedTime += delta;
            // Unity clamps a frame's delta to Time.maximumDeltaTime, but nothing caps this loop:
            // at a time scale of 1, Step(1, 1f) with a fixedDeltaTime of 0.02 runs about 50
            // FixedUpdate and physics steps in that one frame.
            while (fixedTime >= Time.fixedDeltaTime - 1e-5f)
            {
                fixedTime -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Send("FixedUpdate");
                Physics.Step();
            }
            Time.deltaTime = delta;
            Send("Update");
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && c.frame != Time.frameCount && Time.time >= c.wakeTime) Resume(c);
            coroutines.RemoveAll(c => c.done);
            Send("LateUpdate");
            foreach (KeyValuePair<Object, float> d in destroys.ToArray())
                if (d.Value <= Time.time)
                {
                    destroys.Remove(d);
                    DestroyNow(d.Key);
                }
            inFrame = false;
            LoadRequested();
        }

        static void LoadRequested()
        {
            if (requestedScene < 0) return;
            sceneIndex = requestedScene;
            requestedScene = -1;
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null) DestroyNow(go);
            objects.Clear();
            destroys.Clear();
            coroutines.Clear();
            Physics.pairs.Clear();
            loading = true;
            scenes[sceneIndex].Value();
            loading = false;
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null) Wake(go);
            // The new scene starts before any input can reach it.
            RunStarts();
        }

        internal static IEnumerable<Component> Components()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (!c.destroyed) yield return c;
        }

        static void RunStarts()
        {
            for (bool any = true; any;)
            {
                any = false;
                foreach (Component c in Components())
                    if (c is Behaviour b && b.awoken && !b.started && b.enabled)
                    {
                        b.started = any = true;
                        Call(b, "Start");
                    }
            }
        }

        static void Send(string message)
        {
            foreach (Component c in Components())
                if (c is Behaviour b && b.started && b.enabled && b.gameObject.activeInHierarchy && !b.destroyed) Call(b, message);
        }

        internal static void Resume(Coroutine c)
        {
            if (!c.owner)
            {
                c.done = true;
                return;
            }
            c.frame = Time.frameCount;
            c.wakeTime = 0;
            try
            {
                // Only WaitForSeconds is understood here. Any other yielded value, a nested
                // IEnumerator included, just waits one frame, whereas Unity runs a yielded
                // IEnumerator as a nested coroutine and waits for it to finish.
                if (!c.routine.MoveNext()) c.done = true;
                else if (c.routine.Current is WaitForSeconds w) c.wakeTime = Time.time + w.seconds;
            }
            catch (Exception e)
            {
                c.done = true;
                Report(e);
            }
        }

        /// <summary>Awake and OnEnable for every component that has just become active.</summary>
        internal static void Wake(GameObject go)
        {
            if (loading || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray()) Wake(c);
            foreach (Transform child in go.transform.children.ToArray()) Wake(child.gameObject);
        }

        internal static void Wake(Component c)
        {
            if (loading || c.destroyed || !c.gameObject.activeInHierarchy) return;
            if (!c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            if (c is Behaviour b && b.enabled && !b.onEnabled && b.gameObject.activeInHierarchy)
            {
                b.onEnabled = true;
                Call(b, "OnEnable");
            }
        }

        static void Sleep(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) Disable(c);
            foreach (Coroutine c in coroutines)
                if (c.owner.gameObject == go) c.done = true;
            foreach (Transform child in go.transform.children.ToArray()) Sleep(child.gameObject);
        }

        internal static void Switch(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (!wasActive && now) Wake(go);
            else if (wasActive && !now && !loading) Sleep(go);
        }

        internal static void Toggle(Behaviour b)
        {
            if (b.enabled) Wake(b);
            else Disable(b);
        }

        static void Disable(Component c)
        {
            if (!c.onEnabled) return;
            c.onEnabled = false;
            Call(c, "OnDisable");
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Sleep(go);
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) DestroyNow(c);
                go.destroyed = true;
                go.transform.SetParent(null);
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                Disable(c);
                if (c.awoken) Call(c, "OnDestroy");
                c.destroyed = true;
                if (!(c is Transform)) c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        /// <summary>The instance method of that name, private ones of base classes included; -1 takes any parameter count.</summary>
        internal static MethodInfo Method(Type type, string name, int parameters)
        {
            string key = type.FullName + ":" + name + ":" + parameters;
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; found == null && t != typeof(Component); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && (parameters < 0 || m.GetParameters().Length == parameters));
            return methods[key] = found;
        }

        internal static void Call(Component c, string message, params object[] args)
        {
            MethodInfo m = Method(c.GetType(), message, args.Length);
            if (m != null) Call(c, m, args);
        }

        /// <summary>An exception from a script is printed and the frame goes on, as the engine's console does.</summary>
        internal static void Call(Component c, MethodInfo m, object[] args)
        {
            try
            {
                m.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
        }

        static void Report(Exception e)
        {
            // Unity's console keeps the whole stack trace; this prints only the exception's type,
            // its message and the first line of its stack trace.
            string at = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
            Console.WriteLine(e.GetType().Name + ": " + e.Message + " " + at);
        }
    }
}
