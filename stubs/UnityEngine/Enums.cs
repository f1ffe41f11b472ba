// Stand-in for UnityEngine's enums KeyCode, RuntimePlatform, NetworkReachability, SendMessageOptions and
// ThreadPriority (outside code, not in the repository). The numbers are Unity 4's.
namespace UnityEngine
{
    public enum KeyCode
    {
        Backspace = 8,
        Space = 32,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276
    }

    public enum RuntimePlatform
    {
        WindowsPlayer = 2,
        WindowsWebPlayer = 5,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaLocalAreaNetwork = 2
    }

    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public enum ThreadPriority
    {
        Low = 0,
        Normal = 2
    }
}
