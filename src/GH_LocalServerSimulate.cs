/*
 * Simulates a server locally. InterceptMessage reads the protocol ID from byte 1 of an outgoing
 * packet and hands the whole packet to the matching handler in GH_LocalServerSimulateProcess.func.
 * PostMessage feeds a built reply into Net_Response.OnResponse as if it came from the network.
 */
using UnityEngine;

public class GH_LocalServerSimulate
{
    private const int ProtocolIdIndex = 1;
    private const int ProtocolCount = (int)EnumServerProtocol.ID_MAX;

    //接受到发送的协议后根据协议内容构造相应的进入response处理的封包
    public static bool InterceptMessage(byte[] bytes)
    {
        if (bytes == null)
        {
            Debug.LogError("InterceptMessage bytes == null");
            return false;
        }

        if (bytes.Length == 0)
        {
            Debug.Log("InterceptMessage Empty.");
            return false;
        }

        // An out-of-range ID still returns true, so it counts as handled although nothing runs;
        // only null or empty input returns false.
        if (bytes[ProtocolIdIndex] <= 0 || bytes[ProtocolIdIndex] >= ProtocolCount)
        {
            Debug.Log("Invalid C2GS_PROTOCOL. InterceptMessage");
            return true;
        }

        if (GH_LocalServerSimulateProcess.func[bytes[ProtocolIdIndex]] == null)
        {
            Debug.Log("Invalid response func. InterceptMessage [" + bytes[ProtocolIdIndex] + "]");
        }
        else
        {
            GH_LocalServerSimulateProcess.func[bytes[ProtocolIdIndex]](bytes);
        }

        return true;
    }


    public static void PostMessage(byte[] byteStream)
    {
        Net_Response.OnResponse(byteStream, 0, string.Empty, 0.0f);
    }

}
