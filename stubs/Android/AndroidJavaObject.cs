// Stand-in for Unity's Android Java bridge, AndroidJavaObject, with the game's Android pay plugin behind it
// (outside code, not in the repository).
namespace UnityEngine
{
    // There is no Java: the stand-in answers the two plugin calls the game makes on the activity, as the plugin does,
    // by sending the answer to the game object that carries the MobilePay component (as UnitySendMessage would),
    // at once, inside the call.
    // - PayMethod(payIndex) answers HandleResult(PayAnswer): "0" is unpaid, and only a test may set "1" (paid). It prints
    //   "PayMethod <payIndex>: <answer>", as a player would see the pay dialog and its outcome.
    // - GetMobileInfo("") answers GetMobileInfo("0"), the default carrier (emMobileType.mt_default).
    // Any other call does nothing.
    public class AndroidJavaObject
    {
        // Tests only: the pay plugin's answer to PayMethod.
        public static string PayAnswer = "0";

        internal AndroidJavaObject()
        {
        }

        // The game reads only UnityPlayer's currentActivity.
        public T GetStatic<T>(string fieldName)
        {
            return (T)(object)new AndroidJavaObject();
        }

        public void Call(string methodName, params object[] args)
        {
            if (methodName == "PayMethod")
            {
                System.Console.WriteLine("PayMethod " + args[0] + ": " + PayAnswer);
                SendToGame("HandleResult", PayAnswer);
            }
            else if (methodName == "GetMobileInfo")
            {
                SendToGame("GetMobileInfo", "0");
            }
        }

        private static void SendToGame(string methodName, string value)
        {
            foreach (Object found in Object.FindObjectsOfType(typeof(MonoBehaviour)))
            {
                MonoBehaviour behaviour = (MonoBehaviour)found;
                if (behaviour.GetType().Name == "MobilePay")
                {
                    behaviour.gameObject.SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
                    return;
                }
            }
        }
    }
}
