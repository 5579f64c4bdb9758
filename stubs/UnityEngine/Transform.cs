// Stand-in for the Unity engine (not the engine itself): a transform hierarchy of local position,
// rotation and scale under a parent.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        Vector3 localPos = Vector3.zero;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;
        Transform parentTr;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        internal Quaternion localRotation { get { return localRot; } set { localRot = value; } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; } }
        /// <summary>
        /// Only a setter here; Unity's localEulerAngles can also be read.
        /// </summary>
        public Vector3 localEulerAngles { set { localRot = Quaternion.Euler(value); } }

        public Vector3 position
        {
            get { return parentTr == null ? localPos : parentTr.TransformPoint(localPos); }
            set { localPos = parentTr == null ? value : parentTr.InverseTransformPoint(value); }
        }

        internal Quaternion rotation
        {
            // Read-only in this stub; Unity's Transform.rotation can also be set.
            get { return parentTr == null ? localRot : parentTr.rotation * localRot; }
        }

        internal Vector3 lossyScale
        {
            get { return parentTr == null ? localScl : Vector3.Scale(parentTr.lossyScale, localScl); }
        }

        public Transform parent
        {
            get { return parentTr; }
            set { SetParent(value); }
        }

        public Transform root { get { return parentTr == null ? this : parentTr.root; } }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }

        // Keeps the world position, rotation and scale, as the engine does.
        internal void SetParent(Transform newParent, bool keepWorld)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            if (parentTr != null)
                parentTr.children.Remove(this);
            parentTr = newParent;
            if (newParent != null)
                newParent.children.Add(this);
            if (!keepWorld)
                return;
            position = pos;
            localRot = newParent == null ? rot : Quaternion.Inverse(newParent.rotation) * rot;
            localScl = newParent == null ? scale : Divide(scale, newParent.lossyScale);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            Vector3 pos = point + q * (position - point);
            Quaternion rot = q * rotation;
            localRot = parentTr == null ? rot : Quaternion.Inverse(parentTr.rotation) * rot;
            position = pos;
        }

        public Transform FindChild(string name)
        {
            // Only direct children are compared, by exact name; Unity's Transform.Find also
            // follows a slash-separated path.
            foreach (Transform child in children)
                if (child.name == name)
                    return child;
            return null;
        }

        internal Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = localPos + localRot * Vector3.Scale(localScl, p);
            return parentTr == null ? local : parentTr.TransformPoint(local);
        }

        internal Vector3 InverseTransformPoint(Vector3 world)
        {
            Vector3 inParent = parentTr == null ? world : parentTr.InverseTransformPoint(world);
            return Divide(Quaternion.Inverse(localRot) * (inParent - localPos), localScl);
        }

        internal void CopyLocal(Transform other)
        {
            localPos = other.localPos;
            localRot = other.localRot;
            localScl = other.localScl;
        }

        static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        }
    }
}
