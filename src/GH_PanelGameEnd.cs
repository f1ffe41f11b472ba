/*
 * Fills the level-end panel with the level number, scores, rewards and stars, and plays its
 * opening tween and result sound. Show rewinds the tween to its start and clears the open flag, so
 * the next DoOpenEffect plays it once. Show also sets up or hides the rank panel, and on false
 * hides the success panel too. Reward setters keep the counts for the read-only properties.
 */
using UnityEngine;

public class GH_PanelGameEnd : MonoBehaviour {

	public static GH_PanelGameEnd mInstance;

	private int nLevelId;

	public EasyFontTextMesh mLevelIdText;
	public EasyFontTextMesh mCurrentScoreText;
	public EasyFontTextMesh mHistoryScoreText;
	public EasyFontTextMesh mRewardCoin;
	public EasyFontTextMesh mRewardLife;
	public GameObject mStarContent;
	public GameObject[] mStar;

	public GameObject mIconLife;
	public GameObject mIconJinDou;

	public GH_TweenPosition mTweenOpen;

	protected int mRewardJinDounCount;
	protected int mRewardLifeCount;
	protected int mStarCount;

	void Awake() {
		mInstance = this;
	}

	// Use this for initialization
	void Start () {

	}

	public void Show(bool flag) {

		mTweenOpen.transform.localPosition = mTweenOpen.from;
		
		GameObject rankUi = null;
		// When the rank panel is found, true initialises it and false hides it.
		if (GH_UIManager.Get("_PanelRank", ref rankUi, flag)) {
			GH_PanelLevelRank rank = rankUi.GetComponent<GH_PanelLevelRank>();
			if (flag) {
				rank.Init();
			}else{
				GH_UIManager.Hide("_PanelRank");
			}
		}

		mOpenState = false;
		if (flag == false) {
			GH_UIManager.Hide("_PanelGameSuccess");
		}
	}


	public void PlayResAudio(){
		// Zero to three stars each have a sound; any other count plays nothing.
		if(mStarCount==0){
			GH_AudioControl.instance.Play("ladder_result_1");
		}else if (mStarCount==1){
			GH_AudioControl.instance.Play("ladder_result_2");
		}else if (mStarCount==2){
			GH_AudioControl.instance.Play("ladder_result_3");
		}else if (mStarCount==3){
			GH_AudioControl.instance.Play("ladder_result_5");
		}

	}

	public void SetLevelIdText(int levelId) {
		nLevelId = levelId;
		mLevelIdText.Text = levelId.ToString();
	}

	public void SetHistoryScoreText(int score) {
		mHistoryScoreText.Text = score.ToString();
	}

	public void SetCurrentScoreText(int score) {
		mCurrentScoreText.Text = score.ToString();
	}

	/// <summary>
	/// The first starNum stars show and the rest hide. The count is also kept in the static star
	/// field.
	/// </summary>
	public void ShowStar(int starNum) {
		for (int i = 0, imax = mStar.Length; i < imax; ++i) {
			if (i < starNum) {
				mStar[i].GetComponent<GH_FinishedStar>().Show();
			} else {
				mStar[i].GetComponent<GH_FinishedStar>().Hide();
			}
		}
		mStarCount = starNum;
		GH_FinishedStar.mStarCount = starNum;
	}

	public void OnStartButtonClick() {
		GH_Application.BackToMainScene();
	}

	public void OnCloseButtonClick() {
		GH_Application.BackToMainScene();
	}

	private void OnClickReplay() {
		// This is the same replay path as the exit panel: a level-enter post when online, and a
		// local replay with the mask layer when offline.
		if (GH_Application.mEnableNet) {
			Net_Post.OnLevelEnter(0, GH_Application.mEnterLevelID);

			GH_GameScore.Clear();
		}
		else {
			GH_Application.Replay();
			
			GH_GameScore.Clear();

			GH_GameObject_Ref.instance.mMaskLayer.SetActive(true);
		}
	}

	public void SetRewardJinDou(int count) {
		mRewardCoin.Text = "" + count;
		mRewardJinDounCount = count;
	}

	public void SetRewardLife(int count) {
		mRewardLife.Text = "" + count;
		mRewardLifeCount = count;
	}

	public int rewardJinDounCount { get { return mRewardJinDounCount; } }
	public int rewardLifeCount { get { return mRewardLifeCount; } }

	protected bool mOpenState = false;
	public void DoOpenEffect() {
		// Has no effect while the panel is inactive or already opened since the last Show.
		if (false == gameObject.activeSelf)
			return;

		if (mOpenState) 
			return;

		mTweenOpen.Reset();
		mTweenOpen.Play();
		mTweenOpen.enabled = true;

		mOpenState = true;
	}
}
