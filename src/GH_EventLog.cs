/*
 * Declares static entry points for posting event logs and error-box logs. Both method bodies are
 * empty, so calls return at once.
 */
using UnityEngine;

public class GH_EventLog {

    private static long mLoadingTime = 0;
    private static long mMainSceneTime = 0;

	public static void Post(string openid, emEventLogType type) {
	}

	public static void PostErrBoxLog(string playerid, string openid, int nDeltaTime,
                                    int protocol, int type) {
	}
}
