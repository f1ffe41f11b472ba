using UnityEngine;

public class UmengManager : MonoBehaviour
{
		bool isPause = true;
	
		void Awake ()
		{
				// Kept across scene loads so a level change does not end the analytics session.
				DontDestroyOnLoad (transform.gameObject);
				Umeng.Analytics.onResume (Umeng.Analytics.AppKey, Umeng.Analytics.ChannelId);
		}
	
		void OnApplicationPause ()
		{
				// Takes no pause flag, so it toggles: the first call pauses, the next resumes, and
				// so on.
				if (isPause) {
						Umeng.Analytics.onPause ();
				} else {
						Umeng.Analytics.onResume (Umeng.Analytics.AppKey, Umeng.Analytics.ChannelId);
				}

				isPause = !isPause;
		}
	
		void OnApplicationQuit ()
		{

				Umeng.Analytics.onKillProcess ();

		}

	
}
