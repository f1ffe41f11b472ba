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
	
		void OnApplicationPause (bool pauseStatus)
		{
				// The engine passes the new state, so a resume with no pause before it still resumes.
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
