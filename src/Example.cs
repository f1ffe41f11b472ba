using UnityEngine;


	public class Example : MonoBehaviour
	{
		/// <summary>
		/// Runs once per enabled instance, when the component first starts.
		/// </summary>
		void Start()
		{
			// Required on Android
			Umeng.Analytics.StartWithAppKeyAndChannelId("app key", "App Store");

			// Optional.
			Umeng.Analytics.SetLogEnabled(true);

			// To caculate level duration
			Umeng.GA.StartLevel("your level name");
		}
	}
