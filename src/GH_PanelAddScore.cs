/*
 * Runs the add-score panel with a five-second countdown bar. Update drains mBar from 1 to 0 unless
 * mPause is set. At five seconds it hides the panel and reports the level result with mLastIndex
 * reset to -1, and the close button reports the same way at once. Init restarts the countdown.
 */
using UnityEngine;

public class GH_PanelAddScore : MonoBehaviour
{
	public static GH_PanelAddScore instance = null;
	public static bool mPause;

	private float progress;
	public tk2dUIProgressBar mBar;
	public GameObject[] mAddItem = new GameObject[1];

	private void Awake()
	{
		instance = this;
	}

	private void Update()
	{
		if (mPause)
		{
			return;
		}
		if (progress >= 5f)
		{
			gameObject.SetActive(false);
			GH_AddScoreItem.mLastIndex = -1;
			Net_Post.OnLevelFinished(GH_LocalPlayer.Instance().mCurrentLevelID, GH_DropScore.instance.score, GH_Application.mSynId, GH_AddScoreItem.mLastIndex, 1);
			return;
		}
		progress += Time.deltaTime;
		// For example, after 2 seconds the bar shows 1 - 2/5 = 0.6.
		float remaining = 1f - progress / 5f;
		if (remaining <= 0f)
		{
			mBar.Value = 0f;
		}
		else
		{
			mBar.Value = remaining;
		}
	}

	public void SetAddScoreInfo(int cost, int qPoint, int blueQPoint, int rate, int orgStar, int curStar, int index)
	{
		// Only index 0 is filled, which matches the one-element default of mAddItem.
		if (index != 0)
		{
			return;
		}
		GH_AddScoreItem item = mAddItem[index].GetComponent<GH_AddScoreItem>();
		item.SetStarInfo(orgStar, curStar);
		item.SetTokenText(cost, rate, qPoint, blueQPoint);
	}

	public void OnCliseButtonClick()
	{
		gameObject.SetActive(false);
		GH_AddScoreItem.mLastIndex = -1;
		Net_Post.OnLevelFinished(GH_LocalPlayer.Instance().mCurrentLevelID, GH_DropScore.instance.score, GH_Application.mSynId, GH_AddScoreItem.mLastIndex, 1);
	}

	public void Init()
	{
		progress = 0f;
		mPause = false;
	}
}
