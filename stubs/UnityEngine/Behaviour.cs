// Stand-in for UnityEngine.Behaviour (outside code, not in the repository). A component that can be switched off.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool mEnabled = true;

        // On a MonoBehaviour of an awake, active object, switching runs OnEnable or OnDisable.
        public bool enabled
        {
            get { return mEnabled; }
            set
            {
                if (mEnabled == value)
                    return;
                mEnabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (!ReferenceEquals(mb, null))
                    Engine.EnabledChanged(mb);
            }
        }
    }
}
