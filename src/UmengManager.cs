using UnityEngine;

public class UmengManager : MonoBehaviour
{
		bool isPause = false;
	
		void Awake ()
		{
				// Kept across scene loads so a level change does not end the analytics session.
				DontDestroyOnLoad (transform.gameObject);
				Umeng.Analytics.onResume (Umeng.Analytics.AppKey, Umeng.Analytics.ChannelId);
		}
	
		void OnApplicationPause (bool pauseStatus)
		{
				// The engine passes true when the app pauses and false when it resumes.
				isPause = pauseStatus;
				if (isPause) {
						Umeng.Analytics.onPause ();
				} else {
						Umeng.Analytics.onResume (Umeng.Analytics.AppKey, Umeng.Analytics.ChannelId);
				}
		}
	
		void OnApplicationQuit ()
		{

				Umeng.Analytics.onKillProcess ();

		}

	
}
