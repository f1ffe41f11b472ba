// Stand-in for UnityEngine.Object (outside code, not in the repository).
// A name, the rule that a destroyed object compares equal to null, and Instantiate / Destroy / DontDestroyOnLoad.
namespace UnityEngine
{
    public class Object
    {
        private string mName = "";
        internal bool mDestroyed;

        public virtual string name
        {
            get { return mName; }
            set { mName = value; }
        }

        // True for a null reference and for an object that Destroy has taken away.
        internal static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.mDestroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a);
            bool bNull = IsNull(b);
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object))
                return false;
            return this == (Object)other;
        }

        public override string ToString()
        {
            if (mDestroyed)
                return "null";
            return name + " (" + GetType().FullName + ")";
        }

        // A GameObject with its children; see Cloner.
        public static Object Instantiate(Object original)
        {
            return Cloner.Clone(original);
        }

        // Takes effect at the end of the frame. A component goes alone; a GameObject takes its children along.
        public static void Destroy(Object obj)
        {
            if (IsNull(obj))
                return;
            GameObject go = obj is Component ? ((Component)obj).gameObject : obj as GameObject;
            if (!ReferenceEquals(go, null) && go.mAsset)
                System.Console.Error.WriteLine("Destroying assets is not permitted to avoid data loss.");
            else
                Engine.sDestroyQueue.Add(obj);
        }

        // Marks the root of the object's tree, which then survives Application.LoadLevel.
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (ReferenceEquals(go, null))
                go = ((Component)target).gameObject;
            Transform t = go.transform;
            while (!ReferenceEquals(t.mParent, null))
                t = t.mParent;
            t.gameObject.mKeepOnLoad = true;
        }

        // The live objects and components of that type on active objects of the running scene (not assets).
        public static Object[] FindObjectsOfType(System.Type type)
        {
            System.Collections.Generic.List<Object> found = new System.Collections.Generic.List<Object>();
            foreach (GameObject root in Engine.sRoots.ToArray())
                Collect(root, type, found);
            return found.ToArray();
        }

        private static void Collect(GameObject go, System.Type type, System.Collections.Generic.List<Object> found)
        {
            if (!go.activeInHierarchy)
                return;
            if (type.IsInstanceOfType(go))
                found.Add(go);
            foreach (Component c in go.mComponents)
            {
                if (type.IsInstanceOfType(c))
                    found.Add(c);
            }
            foreach (Transform child in go.transform.mChildren)
                Collect(child.gameObject, type, found);
        }
    }
}
