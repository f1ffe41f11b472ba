/*
 * Drives the pause/exit panel: Show picks the main-scene or in-game layout and remembers which
 * one. Its buttons resume, replay, return to the main scene, open help or the ID panel, or quit.
 * Music and sound switches are stored in PlayerPrefs and applied to the audio control at Start and
 * on each toggle. Quitting is deferred: the click sets a flag, and Update calls Application.Quit
 * some frames later.
 */
using UnityEngine;

public class GH_PanelExit : MonoBehaviour {
	public GameObject mMainSceneInfo;
	public GameObject mGameInfo;

	public tk2dSprite mYinYueIcon;
	public tk2dSprite mYinXiaoIcon;

	protected int mFlag = 0;

	protected bool mQuitFlag = false;//退出标记位
	protected int mExitFlagCount = 0;//收到退出标记后等待若干帧

	protected bool mEnableMusic = true;
	protected bool mEnableSound = true;

	public EasyFontTextMesh mText;

	// Use this for initialization
	void Awake () {
	}

	void Start () {
		// Missing keys default to 1, so audio starts enabled on a first run.
		int musicFlag = PlayerPrefs.GetInt("yinyue", 1);
		int soundFlag = PlayerPrefs.GetInt("yinxiao", 1);

		mEnableSound = soundFlag == 1;
		mEnableMusic = musicFlag == 1;

		UpdateYinYueState();
		UpdateYinXiaoState();
	}

	void Update() {
		if (mQuitFlag) {
			// With the count set to 20, this check passes on the 22nd update after the click.
			if (mExitFlagCount-- < 0) {
				Application.Quit();
				mQuitFlag = false;
			}
		}
	}

	void OnClickZiXun() {
		gameObject.SetActive(false);
		GameObject uiObj = null;
		GH_UIManager.Show("_PanelCustom", ref uiObj);

		GH_ObjDefine def = null;
		// The version text comes from definition 90000. When that definition is not found, the
		// panel opens with its labels unchanged.
		if (GH_ObjDefineManager.instance.Get(90000, ref def)) {

			if (Application.platform == RuntimePlatform.Android) {
				uiObj.GetComponent<GH_PanelCustom>().SetIDInfo(SystemInfo.deviceUniqueIdentifier, def.mDesc);

			}else{
				uiObj.GetComponent<GH_PanelCustom>().SetIDInfo(GH_Application.mOpenID, def.mDesc);
			}

		}

		
	}

	void OnClickCancel() {
		gameObject.SetActive(false);
		GH_EnterScene.mCanQuit = false;
		// Only an in-game panel (flag not 0) restarts the level timer, drop movement and score
		// updates.
		if (mFlag != 0) {
			if (GH_DropLevelLimit.instance.timeLevel) {
				GH_DropLevelLimit.instance.enableTime = true;
			}
			GH_GameStageDropDriver.mEnableMoveDrop = true;
			GH_PanelAddScore.mPause = false;
		}
	}

	public void Show(int flag) {
		if (flag == 0) {
			mMainSceneInfo.SetActive(true);
			mGameInfo.SetActive(false);
		} else {
			mMainSceneInfo.SetActive(false);
			mGameInfo.SetActive(true);
		}

		mFlag = flag;
		gameObject.SetActive(true);
	}

	void OnClickHelp() {
		GH_UIManager.Show("_PanelHelp");
		gameObject.SetActive(false);
	}

	void OnClickBackMainScene() {
		GH_PanelAddScore.mPause = false;
		GH_Application.BackToMainScene();
		gameObject.SetActive(false);
		GH_GameStageDropDriver.mEnableMoveDrop = true;
		GH_GameObject_Ref.instance.mMaskLayer.SetActive(false);
		GH_NewbieGuide.instance.Hide();//引导掩藏
	}

	void OnClickChongWan() {
		GH_PanelAddScore.mPause = false;

		// Online, replay goes through a level-enter post for the current level. Offline, it
		// replays locally and shows the mask layer.
		if (GH_Application.mEnableNet) {
			Net_Post.OnLevelEnter(0, GH_Application.mEnterLevelID);

			GH_GameScore.Clear();
		}
		else {
			GH_Application.Replay();

			GH_GameScore.Clear();

			GH_GameObject_Ref.instance.mMaskLayer.SetActive(true);
		}

		gameObject.SetActive(false);

		GH_GameStageDropDriver.mEnableMoveDrop = true;
	}

	void OnClickTuiChu() {

		Net_Post.OnRequestPlayerQuit();

		GH_Application.ApplicationQuit();

		GH_EnterScene.mCanQuit = true;

		mQuitFlag = true;
		mExitFlagCount = 20;
	}

	void OnClickYinYue() {
		mEnableMusic = !mEnableMusic;

		if (mEnableMusic) {
			PlayerPrefs.SetInt("yinyue", 1);
		} else {
			PlayerPrefs.SetInt("yinyue", 0);
		}

		UpdateYinYueState();
	}

	void UpdateYinYueState() {
		GH_AudioControl.instance.EnableMusic(mEnableMusic);
		
		if (mEnableMusic) {
			// The icon is the off mark, visible only while music is disabled.
			mYinYueIcon.gameObject.SetActive(false);
		} else {
			mYinYueIcon.gameObject.SetActive(true);
		}
	}

	void OnClickYinXiao() {
		mEnableSound = !mEnableSound;

		if (mEnableSound) {
			PlayerPrefs.SetInt("yinxiao", 1);
		} else {
			PlayerPrefs.SetInt("yinxiao", 0);
		}

		UpdateYinXiaoState();
	}

	void UpdateYinXiaoState() {
		GH_AudioControl.instance.EnableSound(mEnableSound);
		
		if (mEnableSound) {
			mYinXiaoIcon.gameObject.SetActive(false);
		} else {
			mYinXiaoIcon.gameObject.SetActive(true);
		}
	}

}
