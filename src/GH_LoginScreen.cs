/*
 * Drives the loading screen. Start logs an open event and shows a tip when there is no network. It
 * then starts loading the "enterMap" scene asynchronously, with scene activation held back. Update
 * eases a displayed percentage toward the load's real progress and moves a particle between two
 * anchors. At 100% it stops emission and lets the scene activate half a second later. The first
 * quit request is logged and cancelled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GH_LoginScreen : MonoBehaviour
{
	public tk2dTextMesh mTipText, mScaleText;
	public tk2dUIProgressBar mProgress;
	public Transform mLeft, mRight;
	public GameObject mParticle;
	public ParticleSystem mParticle1;
	
	protected AsyncOperation mAsync;
	protected bool mFlag;
	protected int mProgressValue;
	
	protected float mTime;
	protected float mTargetScale;
	protected float mCurrentScale;
	protected bool mSendClose = false;

	// Use this for initialization
	private void Start()
	{
		if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor) {
			GH_Application.InitQGameMessage();
		}
		
		// 数据
		GH_EventLog.Post(GH_Application.mOpenID, emEventLogType.OpenWin);
		
		// 网络状态
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			mTipText.gameObject.SetActive(true);
		}
		
		Application.backgroundLoadingPriority = ThreadPriority.Low;
		
		if (Application.platform == RuntimePlatform.WindowsPlayer) {
			// On the Windows player the load starts after a 0.5 s delay; on other platforms it
			// starts at once.
			Invoke("LoadMainScene", 0.5f);
		} else {
			LoadMainScene();
		}
	}
	
	// Update is called once per frame
	private void Update()
	{
		if (mFlag) {
			if (mTargetScale <= mAsync.progress) {
				mTargetScale = mAsync.progress;
			}
			
			// The target only ever rises to match progress, while the shown value advances at
			// about 0.67 per second, so going from 0 to 1 takes at least about 1.5 s.
			mCurrentScale += Time.deltaTime * 0.666667f;

			if (mCurrentScale >= mTargetScale) {
				// 实际是否完成
				if (mTargetScale >= 0.9f) {
					mTargetScale = 1f;
				}

				if (mCurrentScale >= mTargetScale) {
					mCurrentScale = mTargetScale;
				}
			}

			mProgress.Value = mCurrentScale;
			int scale = (int)(mCurrentScale * 100);
			if (scale != mLastScale) {
				mLastScale = scale;
				mScaleText.Text = scale + "%";
				if (scale == 100) {
					mScaleText.Text = "正在进入游戏…";
					mFlag = false;
					this.mParticle1.enableEmission = false;
					Invoke("SwitchScene", 0.5f);
				}
				mParticle.transform.localPosition = mLeft.localPosition + (mRight.localPosition - mLeft.localPosition) * mCurrentScale;
			} else {
				// When the whole-number percent has not changed this frame, the target creeps up
				// by 0.01 per second.
				mTargetScale += Time.deltaTime * 0.01f;
			}
		}
	}
	
	protected int mLastScale;
	public void LoadMainScene()
	{
		if (mFlag) {
			return;
		}
		mFlag = true;
		// StartCoroutine runs LoadMain up to its first yield, so mAsync is already assigned when
		// the next line writes to it.
		StartCoroutine(LoadMain());
		mAsync.allowSceneActivation = false;
		this.mParticle1.enableEmission = true;
	}
	
	private void SwitchScene()
	{
		mAsync.allowSceneActivation = true;
	}
	
	private void OnClick()
	{
	}

	private void OnApplicationQuit()
	{
		// Only the first quit request is cancelled; a later one closes the application.
		if (!mSendClose) {
			GH_EventLog.Post(GH_Application.mOpenID, emEventLogType.LoadingClose);
			mSendClose = true;
			Application.CancelQuit();
		}
	}

	IEnumerator LoadMain()
	{
		mAsync = Application.LoadLevelAsync("enterMap");
		yield return mAsync;
	}
}
