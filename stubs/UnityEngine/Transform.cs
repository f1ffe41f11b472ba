// Stand-in for UnityEngine.Transform (outside code, not in the repository).
// Parent and children, local and world position, rotation and scale.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform mParent;
        internal List<Transform> mChildren = new List<Transform>();
        private Vector3 mLocalPosition = Vector3.zero;
        private Quaternion mLocalRotation = Quaternion.identity;
        private Vector3 mLocalScale = Vector3.one;

        internal Transform()
        {
        }

        public Vector3 localPosition
        {
            get { return mLocalPosition; }
            set { mLocalPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return mLocalRotation; }
            set { mLocalRotation = value; }
        }

        public Vector3 localScale
        {
            get { return mLocalScale; }
            set { mLocalScale = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return mLocalRotation.eulerAngles; }
            set { mLocalRotation = Quaternion.Euler(value); }
        }

        public Vector3 position
        {
            get { return ReferenceEquals(mParent, null) ? mLocalPosition : mParent.TransformPoint(mLocalPosition); }
            set { mLocalPosition = ReferenceEquals(mParent, null) ? value : mParent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return ReferenceEquals(mParent, null) ? mLocalRotation : mParent.rotation * mLocalRotation; }
            set { mLocalRotation = ReferenceEquals(mParent, null) ? value : Quaternion.Inverse(mParent.rotation) * value; }
        }

        // The world scale, ignoring the skew that rotated parents give.
        internal Vector3 lossyScale
        {
            get { return ReferenceEquals(mParent, null) ? mLocalScale : Vector3.Scale(mParent.lossyScale, mLocalScale); }
        }

        // Setting keeps the world position, rotation and scale, as Unity's does; the object may become active or
        // inactive with its new parent.
        public Transform parent
        {
            get { return mParent; }
            set
            {
                if (ReferenceEquals(value, mParent))
                    return;
                GameObject go = gameObject;
                bool was = go.activeInHierarchy;
                Vector3 pos = position;
                Quaternion rot = rotation;
                Vector3 scale = lossyScale;
                SetParentRaw(value);
                position = pos;
                rotation = rot;
                mLocalScale = ReferenceEquals(value, null) ? scale : Divide(scale, value.lossyScale);
                if (!go.mAsset && was != go.activeInHierarchy)
                    Engine.ActivationChanged(go, !was);
            }
        }

        // Moves the node under newParent (or to the scene root) and keeps the local values.
        internal void SetParentRaw(Transform newParent)
        {
            GameObject go = gameObject;
            if (ReferenceEquals(mParent, null))
                Engine.RemoveRef(Engine.sRoots, go);
            else
                Engine.RemoveRef(mParent.mChildren, this);
            mParent = newParent;
            if (!ReferenceEquals(newParent, null))
                newParent.mChildren.Add(this);
            else if (!go.mAsset)
                Engine.sRoots.Add(go);
        }

        public int childCount
        {
            get { return mChildren.Count; }
        }

        /// <summary>
        /// Out of range, this throws the list's ArgumentOutOfRangeException; Unity throws its own
        /// Transform child out of bounds error instead.
        /// </summary>
        public Transform GetChild(int index)
        {
            return mChildren[index];
        }

        // A child by name, or a descendant by a path such as "a/b"; inactive ones too.
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in t.mChildren)
                {
                    if (child.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (ReferenceEquals(next, null))
                    return null;
                t = next;
            }
            return t;
        }

        public Transform FindChild(string name)
        {
            return Find(name);
        }

        // About the axis in local space.
        public void Rotate(Vector3 axis, float angle)
        {
            mLocalRotation = mLocalRotation * Quaternion.AngleAxis(angle, axis);
        }

        internal Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = mLocalPosition + mLocalRotation * Vector3.Scale(mLocalScale, p);
            return ReferenceEquals(mParent, null) ? local : mParent.TransformPoint(local);
        }

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 local = ReferenceEquals(mParent, null) ? p : mParent.InverseTransformPoint(p);
            return Divide(Quaternion.Inverse(mLocalRotation) * (local - mLocalPosition), mLocalScale);
        }

        // Component by component; a zero scale gives zero.
        private static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
        }
    }
}
