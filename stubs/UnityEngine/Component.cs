// Stand-in for UnityEngine.Component (outside code, not in the repository).
// A part of a GameObject, with the GameObject's lookups as shortcuts.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject mGameObject;

        public GameObject gameObject
        {
            get { return mGameObject; }
        }

        public Transform transform
        {
            get { return mGameObject.transform; }
        }

        // A component has its object's name.
        public override string name
        {
            get { return mGameObject.name; }
            set { mGameObject.name = value; }
        }

        public Renderer renderer
        {
            get { return mGameObject.GetComponent<Renderer>(); }
        }

        public Collider collider
        {
            get { return mGameObject.GetComponent<Collider>(); }
        }

        public T GetComponent<T>()
        {
            return mGameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return mGameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return mGameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return mGameObject.GetComponentsInChildren<T>(includeInactive);
        }
    }
}
