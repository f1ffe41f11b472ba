// Level-start panel ("_PanelLevelPre"): the chosen level, its best result and goals, and the Start button.
using UnityEngine;

public class GH_PanelPre : MonoBehaviour
{
	/// <summary>
	/// Set in Awake. The statics outlive the panel, so a life purchase can resume the start after
	/// the panel has closed.
	/// </summary>
	public static GH_PanelPre mInstance = null;
	public static int mLevelID;
	public static int mBigLevelID;

	public EasyFontTextMesh	mLevelIdText;
	public EasyFontTextMesh	mHighScoreText;
	public tk2dSprite[]		mStar;
	public tk2dSprite[]		mGoalIcon;
	public EasyFontTextMesh[]	mGoalText;
	public GH_TweenPosition	mTweenOpen;

	protected bool mOpenState = false;

	void Awake()
	{
		mInstance = this;
	}

	/// <summary>
	/// flag true opens the panel for the level and asks for its rank beside it; false closes both.
	/// </summary>
	public void Show(bool flag, int bigLevelId, int levelId)
	{
		mBigLevelID = bigLevelId;
		mLevelID = levelId;

		if (flag == false)
		{
			GH_UIManager.Hide("_PanelRank");
			GH_UIManager.Hide("_PanelLevelPre");
			return;
		}

		mTweenOpen.transform.localPosition = mTweenOpen.from;
		mOpenState = false;
		GameObject rankUi = null;
		if (GH_UIManager.Get("_PanelRank", ref rankUi, true))
		{
			rankUi.GetComponent<GH_PanelLevelRank>().Init();
		}
		// Opens at once: the rank reply, which also asks for it, may never come (offline, or the
		// simulated server, which has no rank).
		DoOpenEffect();
	}

	public void SetLevelIdText(int levelId)
	{
		mLevelIdText.Text = levelId.ToString();
	}

	/// <summary>
	/// Earned stars are white and the rest dimmed, as on the result panel.
	/// </summary>
	public void SetStarNum(int starNum)
	{
		for (int i = 0, imax = mStar.Length; i < imax; ++i)
		{
			if (i < starNum)
			{
				mStar[i].color = Color.white;
			}
			else
			{
				mStar[i].color = new Color(0, 0, 0, 0.5f);
			}
		}
	}

	public void SetHighScoreText(int score)
	{
		mHighScoreText.Text = score.ToString();
	}

	/// <summary>
	/// One slot per target of the level, packed to the front: the target's icon and its count.
	/// Unused slots are hidden.
	/// </summary>
	public void SetGoalContent(int levelId)
	{
		GH_GameDropLevelInfo info = null;
		int k = 0;
		if (GH_GameStageDropDriver.instance.GetDropLevelConfig().GetLevelByID(levelId, ref info))
		{
			GH_GameDropLevelTarget target = info.mTarget;
			for (int i = 0, imax = target.mTargetID.Length; i < imax && k < mGoalIcon.Length; ++i)
			{
				if (target.mTargetID[i] == -1)
				{
					continue;
				}
				GH_ObjDefine define = null;
				if (GH_ObjDefineManager.instance.Get(target.mTargetID[i], ref define))
				{
					mGoalIcon[k].SetSprite(define.mIcon);
				}
				mGoalText[k].Text = "x" + target.mTargetCount[i];
				mGoalIcon[k].gameObject.SetActive(true);
				mGoalText[k].gameObject.SetActive(true);
				++k;
			}
		}
		for (; k < mGoalIcon.Length; ++k)
		{
			mGoalIcon[k].gameObject.SetActive(false);
			mGoalText[k].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Plays once per Show, and only while the panel is active.
	/// </summary>
	public void DoOpenEffect()
	{
		if (false == gameObject.activeSelf)
			return;

		if (mOpenState)
			return;

		mTweenOpen.Reset();
		mTweenOpen.Play();
		mTweenOpen.enabled = true;

		mOpenState = true;
	}

	/// <summary>
	/// The server spends the lives: with fewer than 3 its reply opens the life shop, and buying
	/// lives calls this again on the closed panel, so only the statics are read. Offline Net_Post
	/// sends nothing and the level runs at once.
	/// </summary>
	public void OnStartButtonClick()
	{
		if (!Net_Post.OnLevelEnter(mBigLevelID, mLevelID))
		{
			GH_Application.RunLevel(mLevelID);
		}
	}

	public void OnCloseButtonClick()
	{
		Show(false, mBigLevelID, mLevelID);
		GH_GameObject_Ref.instance.mArrow1.SetLevel(GH_LocalPlayer.Instance().maxLevelID);
	}
}
