// Stand-in for the Unity engine (not the engine itself): the frame loop, messages found by name,
// coroutines, invokes, destroys and scene loads. The public members are the host's side.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Seconds of game time that one frame covers at a time scale of 1.</summary>
        public const float FrameTime = 0.02f;

        /// <summary>Exceptions that scripts threw; the engine logs them and goes on.</summary>
        public static readonly List<Exception> errors = new List<Exception>();

        internal class Invoke
        {
            internal MonoBehaviour owner;
            internal string method;
            internal float next;
            internal float rate;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Component> components = new List<Component>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Invoke> invokes = new List<Invoke>();
        internal static List<(object scene, bool additive)> loads = new List<(object, bool)>();
        internal static bool loading;
        static List<MonoBehaviour> toWake = new List<MonoBehaviour>();
        static int frame;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Destroys every object and clears all engine state, for a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
                go.destroyed = true;
            foreach (Component c in components)
                c.destroyed = true;
            objects.Clear();
            components.Clear();
            destroyQueue.Clear();
            coroutines.Clear();
            invokes.Clear();
            loads.Clear();
            toWake.Clear();
            errors.Clear();
            loading = false;
            frame = 0;
            Time.Reset();
            Input.Reset();
            PlayerPrefs.DeleteAll();
            Physics2D.Reset();
            Resources.assets.Clear();
            Scenes.Clear();
            Application.Reset();
            AndroidJavaObject.calls.Clear();
        }

        /// <summary>Loads a scene at once, as the engine does when the game starts.</summary>
        public static void Open(object scene)
        {
            loads.Add((scene, false));
            RunLoads();
        }

        /// <summary>Runs the given number of frames.</summary>
        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
                Frame();
        }

        /// <summary>
        /// One frame here sends FixedUpdate exactly once and sends no LateUpdate, unlike Unity,
        /// which runs FixedUpdate zero or more times per frame by its fixed time step.
        /// </summary>
        static void Frame()
        {
            frame++;
            Time.Advance(FrameTime);
            foreach (MonoBehaviour mb in Behaviours())
                if (!mb.started && mb.awoken && mb.enabled && Alive(mb))
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && mb.enabled && Alive(mb))
                    Send(mb, "FixedUpdate");
            Physics2D.SendContacts();
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && mb.enabled && Alive(mb))
                    Send(mb, "Update");
            foreach (Coroutine c in coroutines.ToArray())
                if (c.lastFrame < frame && Time.time >= c.resumeAt - 1e-5f && coroutines.Contains(c))
                    Resume(c);
            foreach (Invoke i in invokes.ToArray())
                if (Time.time >= i.next - 1e-5f && invokes.Contains(i) && Alive(i.owner))
                {
                    i.next += i.rate;
                    Send(i.owner, i.method);
                }
            Input.EndFrame();
            RunDestroys();
            RunLoads();
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (Component c in components)
                if (c is MonoBehaviour mb)
                    list.Add(mb);
            return list;
        }

        internal static bool Alive(Component c)
        {
            return !c.destroyed && c.gameObject.inScene && c.gameObject.activeInHierarchy;
        }

        /// <summary>Scene objects that are active in the hierarchy, in creation order.</summary>
        internal static List<GameObject> Live()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in objects)
                if (go.inScene && go.activeInHierarchy)
                    list.Add(go);
            return list;
        }

        // Awake and OnEnable, deferred while a scene is being built.
        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.awoken && !mb.enabled)
                return;
            if (loading)
            {
                toWake.Add(mb);
                return;
            }
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabled && Alive(mb))
                Send(mb, "OnEnable");
        }

        internal static void WakeTree(GameObject root)
        {
            List<GameObject> tree = new List<GameObject>();
            root.Collect(tree, false);
            foreach (GameObject go in tree)
                foreach (Component c in go.components.ToArray())
                    Wake(c);
        }

        internal static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found))
                return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name)
                    {
                        found = m;
                        break;
                    }
            methods[(type, name)] = found;
            return found;
        }

        internal static object Send(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo m = Find(mb.GetType(), name);
            if (m == null)
                return null;
            try
            {
                return m.Invoke(mb, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                errors.Add(e.InnerException);
                Debug.Log(e.InnerException);
                return null;
            }
        }

        internal static void SendToObject(GameObject go, string name, object arg)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed)
                    Send(mb, name, arg);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, string name, object[] args)
        {
            IEnumerator routine = Send(owner, name, args) as IEnumerator;
            if (routine == null)
                return null;
            Coroutine c = new Coroutine { owner = owner, method = name, routine = routine };
            coroutines.Add(c);
            Resume(c);
            return c;
        }

        static void Resume(Coroutine c)
        {
            c.lastFrame = frame;
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                errors.Add(e);
                Debug.Log(e);
                more = false;
            }
            if (!more)
            {
                coroutines.Remove(c);
                return;
            }
            WaitForSeconds wait = c.routine.Current as WaitForSeconds;
            // Only WaitForSeconds delays a coroutine here. Anything else it yields, a nested
            // coroutine included, resumes it in the next frame, whereas Unity waits for a nested
            // coroutine to finish.
            c.resumeAt = wait == null ? Time.time : Time.time + wait.seconds;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            coroutines.RemoveAll(c => c.owner == owner && (name == null || c.method == name));
        }

        static void RunDestroys()
        {
            Object[] queue = destroyQueue.ToArray();
            destroyQueue.Clear();
            foreach (Object o in queue)
            {
                if (o is GameObject go)
                    DestroyTree(go);
                else if (o is Component c && !c.destroyed)
                {
                    DestroyComponent(c);
                    c.gameObject.components.Remove(c);
                }
            }
        }

        static void DestroyTree(GameObject root)
        {
            if (root.destroyed)
                return;
            List<GameObject> tree = new List<GameObject>();
            root.Collect(tree, true);
            foreach (GameObject go in tree)
            {
                foreach (Component c in go.components)
                    DestroyComponent(c);
                go.destroyed = true;
                objects.Remove(go);
            }
            if (root.transform.parent != null)
                root.transform.parent.children.Remove(root.transform);
        }

        /// <summary>
        /// Destroying here sends OnDisable but never OnDestroy, unlike Unity, which also sends
        /// OnDestroy.
        /// </summary>
        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.awoken && mb.enabled && Alive(mb))
                    Send(mb, "OnDisable");
                StopCoroutines(mb, null);
                invokes.RemoveAll(i => i.owner == mb);
            }
            c.destroyed = true;
            components.Remove(c);
        }

        static void RunLoads()
        {
            while (loads.Count > 0)
            {
                (object scene, bool additive) = loads[0];
                loads.RemoveAt(0);
                Scenes.Entry entry = Scenes.Get(scene);
                if (entry == null)
                {
                    Debug.Log("Scene '" + scene + "' couldn't be loaded: it is not registered.");
                    continue;
                }
                if (!additive)
                {
                    foreach (GameObject go in objects.ToArray())
                        if (go.transform.parent == null && !go.keptOnLoad && !go.isAsset)
                            DestroyTree(go);
                    Application.loadedLevel = entry.index;
                }
                loading = true;
                entry.build();
                loading = false;
                List<MonoBehaviour> wake = new List<MonoBehaviour>(toWake);
                toWake.Clear();
                foreach (MonoBehaviour mb in wake)
                    if (!mb.awoken && !mb.destroyed && mb.gameObject.inScene && mb.gameObject.activeInHierarchy)
                        Wake(mb);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Host side: the scenes of the build, each a method that builds its objects.</summary>
    public static class Scenes
    {
        internal class Entry
        {
            internal int index;
            internal string name;
            internal Action build;
        }

        static readonly List<Entry> entries = new List<Entry>();

        public static void Register(int buildIndex, string name, Action build)
        {
            entries.Add(new Entry { index = buildIndex, name = name, build = build });
        }

        internal static Entry Get(object scene)
        {
            foreach (Entry e in entries)
                if (scene is int i ? e.index == i : e.name == (string)scene)
                    return e;
            return null;
        }

        internal static void Clear() { entries.Clear(); }
    }
}
