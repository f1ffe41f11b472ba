// Stand-in for UnityEngine.GameObject (outside code, not in the repository).
// A node of the scene tree with its components and its active state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal List<Component> mComponents = new List<Component>();
        internal bool mActiveSelf = true;
        // Dormant: a prefab asset, or an object still being built. No message reaches it.
        internal bool mAsset;
        internal bool mKeepOnLoad;
        private Transform mTransform;

        public GameObject(string name)
            : this(name, false)
        {
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            mAsset = asset;
            mTransform = new Transform();
            Attach(mTransform);
            if (!asset)
                Engine.sRoots.Add(this);
        }

        public Transform transform
        {
            get { return mTransform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return mActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = mTransform.mParent;
                return mActiveSelf && (ReferenceEquals(parent, null) || parent.gameObject.activeInHierarchy);
            }
        }

        // Activating runs Awake (the first time) and OnEnable down the tree; deactivating runs OnDisable and stops
        // the coroutines there.
        public void SetActive(bool value)
        {
            if (mActiveSelf == value)
                return;
            bool was = activeInHierarchy;
            mActiveSelf = value;
            if (!mAsset && was != activeInHierarchy)
                Engine.ActivationChanged(this, !was);
        }

        public Collider collider
        {
            get { return GetComponent<Collider>(); }
        }

        internal void Attach(Component c)
        {
            c.mGameObject = this;
            mComponents.Add(c);
        }

        public Component AddComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && !mAsset && activeInHierarchy)
                Engine.Wake(mb);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public T GetComponent<T>()
        {
            foreach (Component c in mComponents)
            {
                if (c is T)
                    return (T)(object)c;
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in mComponents)
            {
                if (type.IsInstanceOfType(c))
                    return c;
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in mComponents)
            {
                if (c is T)
                    list.Add((T)(object)c);
            }
            return list.ToArray();
        }

        // Depth first, this object first; active objects only.
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy)
                return default(T);
            foreach (Component c in mComponents)
            {
                if (c is T)
                    return (T)(object)c;
            }
            foreach (Transform child in mTransform.mChildren)
            {
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            CollectInChildren(list, includeInactive);
            return list.ToArray();
        }

        private void CollectInChildren<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
                return;
            foreach (Component c in mComponents)
            {
                if (c is T)
                    list.Add((T)(object)c);
            }
            foreach (Transform child in mTransform.mChildren)
                child.gameObject.CollectInChildren(list, includeInactive);
        }

        // Every MonoBehaviour of this object that has the method, enabled or not; nothing while the object is
        // inactive.
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Messages.SendToObject(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Console.Error.WriteLine("SendMessage " + methodName + " has no receiver!");
        }
    }
}
