// Driver of the map scene "enterMap": start-up, log-in, the per-frame tick and the quit.
using UnityEngine;

/// <summary>
/// Also the host of the coroutines that post to the HTTP clients while the map is loaded.
/// </summary>
public class GH_EnterScene : MonoBehaviour {
	/// <summary>
	/// Template of the floating notices (GH_NoticeTextLuancher); they appear under the middle
	/// center root.
	/// </summary>
	public GameObject mNoticeScore;

	public static GH_EnterScene instance = null;

	/// <summary>
	/// Set by the exit panel's quit button and cleared by its cancel button; the next frame quits.
	/// </summary>
	public static bool mCanQuit = false;

	void Awake () {
		instance = this;
		// The cached panels belonged to the last scene and were destroyed with it.
		GH_UIManager.Clear();
	}

	void Start () {
		// The application is initialised once per run, on the first visit to the map.
		if (!GH_Application.mInit)
		{
			GH_Application.instance.Init();
		}

		// The pools outlive the scene: their old objects are forgotten and the notice pool gets
		// this scene's template and parent.
		GH_GameObjectManager.Instance().ClearAll();
		GH_GameObjectAllocater allocater = new GH_GameObjectAllocater(GH_AllocaterName.NoticeScore);
		allocater.func = new GH_GOM_Func_Common();
		GH_GameObjectManager.Instance().AddAllocater(allocater);
		GH_GameObjectManager.Instance().Update(GH_AllocaterName.NoticeScore, mNoticeScore, GH_GameObject_Ref.instance.mMiddleCenterRoot);

		// The web player logs in from the page's reply instead (PlatformInfo).
		if (Application.platform != RuntimePlatform.WindowsWebPlayer)
		{
			GH_Application.Login();
		}
	}

	void FixedUpdate () {
		// Writes the saved values that GH_PlayerPrefs.Save flagged.
		GH_PlayerPrefs.FixedUpdate();
	}

	void Update () {
		GH_Application.instance.Update(Time.deltaTime);

		if (mCanQuit)
		{
			Application.Quit();
		}
	}
}
