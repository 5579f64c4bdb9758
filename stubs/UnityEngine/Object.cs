// Stand-in for the Unity engine (not the engine itself): objects, game objects and components,
// with a destroyed object equal to null and Destroy taking effect at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Scripts see Unity's object model: a GameObject holds a Transform and its components, finds
    /// search the Engine's live objects, and Instantiate clones a whole tree while remapping the
    /// references inside it.
    /// </summary>
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
                return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object o)
        {
            if (o)
                Engine.destroyQueue.Add(o);
        }

        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o as GameObject ?? ((Component)o).gameObject;
            // Unity honours this only for root objects and warns otherwise; here a child instead
            // marks the root of its tree as kept.
            go.transform.root.gameObject.keptOnLoad = true;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // The original must be a GameObject. Unity also accepts a component, cloning its whole
            // object and returning the copied component, but here that cast throws.
            GameObject clone = ((GameObject)original).Clone();
            clone.transform.position = position;
            clone.transform.localRotation = rotation;
            Engine.WakeTree(clone);
            return clone;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.Live())
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c) && !c.destroyed)
                        return c;
            return null;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool keptOnLoad;
        internal bool isAsset;
        bool active = true;

        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
        }

        /// <summary>Host side: a prefab or asset root, kept out of every scene.</summary>
        public static GameObject Asset(string name)
        {
            GameObject go = new GameObject(name);
            go.isAsset = true;
            return go;
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        internal bool inScene { get { return !destroyed && !transform.root.gameObject.isAsset; } }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Attach(c);
            if (inScene && activeInHierarchy)
                Engine.Wake(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            Engine.components.Add(c);
        }

        public T GetComponent<T>() { return transform.GetComponent<T>(); }

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            // The objects whose activity in the hierarchy changes.
            List<GameObject> tree = new List<GameObject>();
            if (!value)
                Collect(tree, false);
            active = value;
            if (value)
                Collect(tree, false);
            if (!inScene)
                return;
            foreach (GameObject go in tree)
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb)
                    {
                        if (value)
                            Engine.Wake(mb);
                        else
                        {
                            if (mb.awoken && mb.enabled)
                                Engine.Send(mb, "OnDisable");
                            Engine.StopCoroutines(mb, null);
                        }
                    }
        }

        // Every object of this tree that is active in the hierarchy (or all of them).
        internal void Collect(List<GameObject> list, bool all)
        {
            if (!all && !activeInHierarchy)
                return;
            list.Add(this);
            foreach (Transform child in transform.children)
                child.gameObject.Collect(list, all);
        }

        internal GameObject Clone()
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root = CloneTree(null, map);
            foreach (Object o in map.Values)
                if (o is Component c)
                    Remap(c, map);
            return root;
        }

        GameObject CloneTree(Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(name);
            go.tag = tag;
            go.layer = layer;
            go.active = active;
            map[this] = go;
            map[transform] = go.transform;
            go.transform.CopyLocal(transform);
            if (parent != null)
                go.transform.SetParent(parent, false);
            foreach (Component c in components)
                if (!(c is Transform) && !c.destroyed)
                {
                    Component copy = c.CloneComponent();
                    go.Attach(copy);
                    map[c] = copy;
                }
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.CloneTree(go.transform, map);
            return go;
        }

        // References to objects inside the cloned tree point at their clones, as in the engine.
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object clone))
                        f.SetValue(c, clone);
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.Live())
                if (go.name == name)
                    return go;
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Engine.Live())
                if (go.tag == tag)
                    return go;
            return null;
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in Engine.Live())
                if (go.tag == tag)
                    found.Add(go);
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>()
        {
            foreach (Component c in gameObject.components)
                if (c is T t && !c.destroyed)
                    return t;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in gameObject.components)
                if (c is T t && !c.destroyed)
                    found.Add(t);
            return found.ToArray();
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<GameObject> tree = new List<GameObject>();
            gameObject.Collect(tree, false);
            List<T> found = new List<T>();
            foreach (GameObject go in tree)
                found.AddRange(go.transform.GetComponents<T>());
            return found.ToArray();
        }

        /// <summary>
        /// Every field is copied shallowly, so a list or array stays shared between original and
        /// clone, whereas Unity's Instantiate copies serialized fields by value.
        /// </summary>
        internal virtual Component CloneComponent() { return (Component)MemberwiseClone(); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field, so switching it sends no OnEnable or OnDisable here, unlike
        /// Unity's enabled property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        internal override Component CloneComponent()
        {
            MonoBehaviour copy = (MonoBehaviour)base.CloneComponent();
            copy.awoken = copy.started = false;
            return copy;
        }

        public Coroutine StartCoroutine(string methodName) { return Engine.StartCoroutine(this, methodName, new object[0]); }
        public Coroutine StartCoroutine(string methodName, object value) { return Engine.StartCoroutine(this, methodName, new[] { value }); }
        public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, methodName); }
        public void StopAllCoroutines() { Engine.StopCoroutines(this, null); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Invoke { owner = this, method = methodName, next = Time.time + time, rate = repeatRate });
        }

        public void CancelInvoke(string methodName)
        {
            Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal string method;
        internal IEnumerator routine;
        internal float resumeAt;
        internal int lastFrame;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
}
