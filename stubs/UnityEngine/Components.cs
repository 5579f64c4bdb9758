// Stand-in for the Unity engine (not the engine itself): components that keep what is set on
// them; nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class Font : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public int sortingOrder;
        public string sortingLayerName = "Default";
    }

    public class Animator : Behaviour
    {
        Dictionary<int, bool> bools = new Dictionary<int, bool>();

        public static int StringToHash(string name)
        {
            unchecked
            {
                int hash = (int)2166136261;
                foreach (char c in name)
                    hash = (hash ^ c) * 16777619;
                return hash;
            }
        }

        public void SetBool(int id, bool value) { bools[id] = value; }
        public bool GetBool(int id) { return bools.TryGetValue(id, out bool v) && v; }

        internal override Component CloneComponent()
        {
            Animator copy = (Animator)base.CloneComponent();
            copy.bools = new Dictionary<int, bool>(bools);
            return copy;
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Play only sets isPlaying, which never turns false again, whereas in Unity it goes back
        /// to false when the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    public class RectTransform : Component
    {
        public Vector2 anchoredPosition;
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class Camera : Behaviour
    {
        /// <summary>Half the view's height in world units.</summary>
        public float orthographicSize = 5;
        public int pixelWidth = 800;
        public int pixelHeight = 480;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.Live())
                    if (go.tag == "MainCamera" && go.GetComponent<Camera>() is Camera c && c.enabled)
                        return c;
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // This stub treats the camera as orthographic and ignores its rotation, unlike Unity.
            float unitsPerPixel = 2 * orthographicSize / pixelHeight;
            Vector3 at = transform.position;
            return new Vector3(at.x + (position.x - pixelWidth / 2f) * unitsPerPixel,
                at.y + (position.y - pixelHeight / 2f) * unitsPerPixel, at.z + position.z);
        }
    }

    /// <summary>Java calls are logged, with their arguments, where the host can read them.</summary>
    public class AndroidJavaObject
    {
        /// <summary>Host side: every call made, as "class.method(arguments)".</summary>
        public static readonly List<string> calls = new List<string>();
        protected readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            // Call<T> returns this object cast to T rather than a Java result, so a T that this
            // object can't be cast to throws InvalidCastException.
            return (T)(object)this;
        }

        public void Call(string methodName, params object[] args)
        {
            string call = className + "." + methodName + "(" + string.Join(", ", args) + ")";
            Debug.Log("Java " + call);
            calls.Add(call);
        }

        public T GetStatic<T>(string fieldName)
        {
            string field = className + "." + fieldName;
            return typeof(T) == typeof(string) ? (T)(object)field : (T)(object)new AndroidJavaObject(field);
        }

        public override string ToString() { return className; }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
