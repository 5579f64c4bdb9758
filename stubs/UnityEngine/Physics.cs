// Stand-in for the Unity engine (not the engine itself): 2D physics as axis-aligned boxes, with
// ray and box casts, point queries and contact messages. No forces or gravity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Colliders are boxes aligned to the world axes. Queries and contact messages scan every
    /// usable collider in the Engine's component list.
    /// </summary>
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        /// <summary>Host side: the box in the object's local units.</summary>
        public Vector2 size = Vector2.one;
        public Vector2 offset = Vector2.zero;

        public Bounds bounds
        {
            get
            {
                Vector3 min = new Vector3(float.MaxValue, float.MaxValue, 0);
                Vector3 max = new Vector3(float.MinValue, float.MinValue, 0);
                for (int i = 0; i < 4; i++)
                {
                    Vector3 corner = transform.TransformPoint(new Vector3(offset.x + size.x * ((i & 1) - 0.5f), offset.y + size.y * ((i >> 1) - 0.5f), 0));
                    min = new Vector3(Math.Min(min.x, corner.x), Math.Min(min.y, corner.y), 0);
                    max = new Vector3(Math.Max(max.x, corner.x), Math.Max(max.y, corner.y), 0);
                }
                return new Bounds((min + max) / 2, max - min);
            }
        }

        public bool IsTouching(Collider2D other)
        {
            return Physics2D.Usable(this) && Physics2D.Usable(other) && !Physics2D.Ignored(this, other)
                && Physics2D.Overlap(bounds, other.bounds, true);
        }
    }

    public class BoxCollider2D : Collider2D { }

    /// <summary>
    /// An edge collider is the same box as any Collider2D, built from size and offset, not a line
    /// through points as in Unity.
    /// </summary>
    public class EdgeCollider2D : Collider2D { }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public float gravityScale = 1;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        internal float distance { get; set; }

        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics2D
    {
        const int DefaultRaycastLayers = ~(1 << 2);
        static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Collider2D, Collider2D), bool> contacts = new Dictionary<(Collider2D, Collider2D), bool>();

        internal static void Reset()
        {
            ignored.Clear();
            contacts.Clear();
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit2D best = new RaycastHit2D();
            foreach (Collider2D c in Colliders(layerMask))
            {
                Bounds b = c.bounds;
                float enter = 0, exit = float.PositiveInfinity;
                // The direction is not normalized, so enter and the distance limit are in
                // multiples of its length, while Unity normalizes it and measures in world units.
                // For example, a direction of (2, 0) aimed at a box 4 units away gives enter 2.
                if (!Slab(origin.x, direction.x, b.min.x, b.max.x, ref enter, ref exit)
                    || !Slab(origin.y, direction.y, b.min.y, b.max.y, ref enter, ref exit)
                    || enter > exit || enter > distance)
                    continue;
                if (best.collider == null || enter < best.distance)
                    best = new RaycastHit2D { collider = c, distance = enter };
            }
            return best;
        }

        static bool Slab(float o, float d, float min, float max, ref float enter, ref float exit)
        {
            if (d == 0)
                return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            enter = Math.Max(enter, Math.Min(t1, t2));
            exit = Math.Min(exit, Math.Max(t1, t2));
            return true;
        }

        public static RaycastHit2D[] BoxCastAll(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask = ~0)
        {
            // The angle is ignored, and the box sweeps the whole rectangle around the path, so
            // diagonal casts can hit colliders beside it. Hits come unsorted with distance zero,
            // where Unity sorts them by distance. The default mask also includes the Ignore
            // Raycast layer, unlike Unity's.
            Vector2 end = origin + direction * distance;
            Vector3 min = new Vector3(Math.Min(origin.x, end.x) - size.x / 2, Math.Min(origin.y, end.y) - size.y / 2, 0);
            Vector3 max = new Vector3(Math.Max(origin.x, end.x) + size.x / 2, Math.Max(origin.y, end.y) + size.y / 2, 0);
            Bounds swept = new Bounds((min + max) / 2, max - min);
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            foreach (Collider2D c in Colliders(layerMask))
                if (Overlap(swept, c.bounds, false))
                    hits.Add(new RaycastHit2D { collider = c });
            return hits.ToArray();
        }

        public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask = DefaultRaycastLayers)
        {
            List<Collider2D> hits = new List<Collider2D>();
            foreach (Collider2D c in Colliders(layerMask))
            {
                Bounds b = c.bounds;
                if (point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y)
                    hits.Add(c);
            }
            return hits.ToArray();
        }

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore = true)
        {
            if (ignore)
                ignored.Add(Pair(collider1, collider2));
            else
                ignored.Remove(Pair(collider1, collider2));
        }

        internal static bool Ignored(Collider2D a, Collider2D b) { return ignored.Contains(Pair(a, b)); }

        static (Collider2D, Collider2D) Pair(Collider2D a, Collider2D b)
        {
            return a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a);
        }

        internal static bool Usable(Collider2D c)
        {
            return c.enabled && Engine.Alive(c);
        }

        static List<Collider2D> Colliders(int layerMask)
        {
            List<Collider2D> list = new List<Collider2D>();
            foreach (Component c in Engine.components)
                if (c is Collider2D col && Usable(col) && (layerMask & (1 << col.gameObject.layer)) != 0)
                    list.Add(col);
            return list;
        }

        // Touching counts when inclusive; casts need a real overlap.
        internal static bool Overlap(Bounds a, Bounds b, bool inclusive)
        {
            const float e = 1e-4f;
            if (inclusive)
                return a.min.x <= b.max.x + e && b.min.x <= a.max.x + e && a.min.y <= b.max.y + e && b.min.y <= a.max.y + e;
            return a.min.x < b.max.x - e && b.min.x < a.max.x - e && a.min.y < b.max.y - e && b.min.y < a.max.y - e;
        }

        // Enter, stay and exit messages for overlapping boxes where either side has a Rigidbody2D.
        internal static void SendContacts()
        {
            List<Collider2D> all = Colliders(~0);
            HashSet<(Collider2D, Collider2D)> seen = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    if (a.gameObject == b.gameObject || !a.GetComponent<Rigidbody2D>() && !b.GetComponent<Rigidbody2D>()
                        || Ignored(a, b) || !Overlap(a.bounds, b.bounds, true))
                        continue;
                    (Collider2D, Collider2D) key = (a, b);
                    bool trigger = a.isTrigger || b.isTrigger;
                    seen.Add(key);
                    // No OnCollisionStay2D is sent while a collision lasts, unlike Unity.
                    if (contacts.TryGetValue(key, out bool was) && was == trigger)
                    {
                        if (trigger)
                            Message(a, b, "OnTriggerStay2D");
                        continue;
                    }
                    if (contacts.ContainsKey(key))
                        Message(a, b, was ? "OnTriggerExit2D" : "OnCollisionExit2D");
                    contacts[key] = trigger;
                    Message(a, b, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D");
                }
            foreach (KeyValuePair<(Collider2D, Collider2D), bool> ended in new List<KeyValuePair<(Collider2D, Collider2D), bool>>(contacts))
                if (!seen.Contains(ended.Key))
                {
                    contacts.Remove(ended.Key);
                    Message(ended.Key.Item1, ended.Key.Item2, ended.Value ? "OnTriggerExit2D" : "OnCollisionExit2D");
                }
        }

        static void Message(Collider2D a, Collider2D b, string name)
        {
            bool collision = name.StartsWith("OnCollision");
            if (!a.destroyed && a.gameObject.activeInHierarchy)
                Engine.SendToObject(a.gameObject, name, collision ? new Collision2D { collider = b } : b);
            if (!b.destroyed && b.gameObject.activeInHierarchy)
                Engine.SendToObject(b.gameObject, name, collision ? new Collision2D { collider = a } : a);
        }
    }
}
