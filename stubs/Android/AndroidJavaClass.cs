// Stand-in for Unity's Android Java bridge, AndroidJavaClass (outside code, not in the repository).
namespace UnityEngine
{
    // The class name is not needed: see AndroidJavaObject.
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
        }
    }
}
