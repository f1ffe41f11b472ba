/*
 * Runs a paged help panel with four tabs. Each tab button sets one flag, resets paging to page 1
 * and writes that tab's page total. Every frame, Update switches each tab header's "on" and "off"
 * children to match the flags and calls ShowText. ShowText hides the other tabs' text arrays and
 * shows the current page's child. The page buttons only change the page numbers; the visible
 * change happens on the next ShowText.
 */
using UnityEngine;

public class GH_PanelHelp : MonoBehaviour
{
	public GameObject mRuls;
	public GameObject mGoals;
	public GameObject mBarrier;
	public GameObject mTools;

	public GameObject mCurrentPage;
	public GameObject mTotalPage;

	public GameObject[] mRulsText;
	public GameObject[] mGoalsText;
	public GameObject[] mBarrierText;
	public GameObject[] mToolText;

	private bool isRuls = false;
	private bool isGoals = false;
	private bool isBarriers = false;
	private bool isTools = false;

	/// <summary>
	/// Set by each tab button and used as the upper clamp in TurnNextPage; ShowText checks its own
	/// fixed limits per tab.
	/// </summary>
	private int mTotalPageCunt = 1;
	private int mPageNumber = 1;
	/// <summary>
	/// The page to hide on the next ShowText; when it equals mPageNumber, nothing is hidden.
	/// </summary>
	private int mPrePageNumber = 1;

	private Transform mCurrentText;
	private Transform mPreText;

	// Use this for initialization
	void Start()
	{
		// Opens on the rules tab; mCurrentText is still null here, so there is no earlier page to
		// hide.
		OnClickRulsBtn();
	}

	// Update is called once per frame
	void Update()
	{
		UpdateLabelState();
		ShowText();
	}

	private void OnClickCloseBtn()
	{
		GH_UIManager.Hide("_PanelHelp");
	}

	private void OnClickRulsBtn()
	{
		isRuls = true;
		isTools = false;
		isBarriers = false;
		isGoals = false;
		mPrePageNumber = 1;
		mPageNumber = 1;
		mTotalPage.GetComponent<tk2dTextMesh>().text = "3";
		mCurrentPage.GetComponent<tk2dTextMesh>().text = "1";
		mTotalPageCunt = 3;
		// Hides the page last shown by ShowText, which may belong to another tab, since ShowText
		// finds pages by name and only hides the other tabs' arrays.
		if (mCurrentText != null) {
			mCurrentText.gameObject.SetActive(false);
		}
		// Shows the first page at once, before the next ShowText looks it up by name.
		mRulsText[0].SetActive(true);
	}

	private void OnClickGoalsBtn()
	{
		isRuls = false;
		isTools = false;
		isBarriers = false;
		isGoals = true;
		mPrePageNumber = 1;
		mPageNumber = 1;
		// Goals has nine pages, and ShowText's range check for this tab also stops at 9.
		mTotalPage.GetComponent<tk2dTextMesh>().text = "9";
		mCurrentPage.GetComponent<tk2dTextMesh>().text = "1";
		mTotalPageCunt = 9;
		if (mCurrentText != null) {
			mCurrentText.gameObject.SetActive(false);
		}
		mGoalsText[0].SetActive(true);
	}

	private void OnClickBarrierBtn()
	{
		isRuls = false;
		isTools = false;
		isBarriers = true;
		isGoals = false;
		mPrePageNumber = 1;
		mPageNumber = 1;
		// Barriers has four pages, matching ShowText's limit of 4 for this tab.
		mTotalPage.GetComponent<tk2dTextMesh>().text = "4";
		mCurrentPage.GetComponent<tk2dTextMesh>().text = "1";
		mTotalPageCunt = 4;
		if (mCurrentText != null) {
			mCurrentText.gameObject.SetActive(false);
		}
		mBarrierText[0].SetActive(true);
	}

	private void OnClickToolsBtn()
	{
		isRuls = false;
		isTools = true;
		isBarriers = false;
		isGoals = false;
		mPrePageNumber = 1;
		mPageNumber = 1;
		mTotalPage.GetComponent<tk2dTextMesh>().text = "3";
		mCurrentPage.GetComponent<tk2dTextMesh>().text = "1";
		mTotalPageCunt = 3;
		if (mCurrentText != null) {
			mCurrentText.gameObject.SetActive(false);
		}
		mToolText[0].SetActive(true);
	}

	private void UpdateLabelState()
	{
		// Each tab header must have children named "on" and "off"; this runs every frame, so a
		// missing child fails on every Update.
		Transform onTrs;
		Transform offTrs;

		//规则
		onTrs = mRuls.transform.FindChild("on");
		offTrs = mRuls.transform.FindChild("off");
		onTrs.gameObject.SetActive(isRuls);
		offTrs.gameObject.SetActive(!isRuls);
		//目标
		onTrs = mGoals.transform.FindChild("on");
		offTrs = mGoals.transform.FindChild("off");
		onTrs.gameObject.SetActive(isGoals);
		offTrs.gameObject.SetActive(!isGoals);
		//障碍
		onTrs = mBarrier.transform.FindChild("on");
		offTrs = mBarrier.transform.FindChild("off");
		onTrs.gameObject.SetActive(isBarriers);
		offTrs.gameObject.SetActive(!isBarriers);
		//道具
		onTrs = mTools.transform.FindChild("on");
		offTrs = mTools.transform.FindChild("off");
		onTrs.gameObject.SetActive(isTools);
		offTrs.gameObject.SetActive(!isTools);
	}

	/// <summary>
	/// mPrePageNumber is set before clamping, so at the last page it points one past the end.
	/// </summary>
	private void TurnNextPage()
	{
		mPageNumber++;
		// On page 3 of 3, a next click gives mPageNumber 4 and mPrePageNumber 3, then clamps the
		// page back to 3. Both values now match, so ShowText hides nothing.
		mPrePageNumber = mPageNumber - 1;

		// The clamp at the end keeps mPageNumber within 1..total; mPrePageNumber can still name a page that
		// does not exist.
		if (mPageNumber >= mTotalPageCunt) {
			mPageNumber = mTotalPageCunt;
			mCurrentPage.GetComponent<tk2dTextMesh>().text = mTotalPageCunt.ToString();
		} else {
			mCurrentPage.GetComponent<tk2dTextMesh>().text = mPageNumber.ToString();
		}
	}

	private void TurnPrePage()
	{
		// Mirrors TurnNextPage: going back from page 1 leaves mPrePageNumber at 1.
		mPageNumber--;
		// On page 1, a back click gives 0 and 1, then clamps to 1, so nothing is hidden. From page
		// 2 it gives 1 and 2, so page 2 is hidden.
		mPrePageNumber = mPageNumber + 1;

		if (mPageNumber <= 1) {
			mCurrentPage.GetComponent<tk2dTextMesh>().text = "1";
			mPageNumber = 1;
		} else {
			mCurrentPage.GetComponent<tk2dTextMesh>().text = mPageNumber.ToString();
		}
	}

	/// <summary>
	/// Called every frame. It hides every text object in the three other tabs' arrays, then shows
	/// the child "textN" for the current page under the active tab header. A page outside the tab's
	/// range returns with nothing newly shown.
	/// </summary>
	private void ShowText()
	{
		if (isRuls) {
			for (int i = 0; i < this.mGoalsText.Length; i++) {
				mGoalsText[i].SetActive(false);
			}
			for (int i = 0; i < this.mBarrierText.Length; i++) {
				mBarrierText[i].SetActive(false);
			}
			for (int i = 0; i < this.mToolText.Length; i++) {
				mToolText[i].SetActive(false);
			}
			if (mPageNumber >= 1 && mPageNumber <= 3) {
				// Pages must be children named text1, text2 and so on; for the rules tab the valid
				// range is 1 to 3.
				mCurrentText = mRuls.transform.FindChild("text" + mPageNumber.ToString());
				// mPrePageNumber is not reset after hiding, so the same previous page is hidden
				// again each frame until the page changes.
				if (mPageNumber != mPrePageNumber) {
					mPreText = mRuls.transform.FindChild("text" + mPrePageNumber.ToString());
					mPreText.gameObject.SetActive(false);
				}
				mCurrentText.gameObject.SetActive(true);
			} else {
				return;
			}
		} else if (isGoals) {
			for (int i = 0; i < this.mRulsText.Length; i++) {
				mRulsText[i].SetActive(false);
			}
			for (int i = 0; i < this.mBarrierText.Length; i++) {
				mBarrierText[i].SetActive(false);
			}
			for (int i = 0; i < this.mToolText.Length; i++) {
				mToolText[i].SetActive(false);
			}
			if (mPageNumber >= 1 && mPageNumber <= 9) {
				mCurrentText = mGoals.transform.FindChild("text" + mPageNumber.ToString());
				if (mPageNumber != mPrePageNumber) {
					mPreText = mGoals.transform.FindChild("text" + mPrePageNumber.ToString());
					mPreText.gameObject.SetActive(false);
				}
				mCurrentText.gameObject.SetActive(true);
			} else {
				return;
			}
		} else if (isBarriers) {
			for (int i = 0; i < this.mGoalsText.Length; i++) {
				mGoalsText[i].SetActive(false);
			}
			for (int i = 0; i < this.mRulsText.Length; i++) {
				mRulsText[i].SetActive(false);
			}
			for (int i = 0; i < this.mToolText.Length; i++) {
				mToolText[i].SetActive(false);
			}
			if (mPageNumber >= 1 && mPageNumber <= 4) {
				mCurrentText = mBarrier.transform.FindChild("text" + mPageNumber.ToString());
				if (mPageNumber != mPrePageNumber) {
					mPreText = mBarrier.transform.FindChild("text" + mPrePageNumber.ToString());
					mPreText.gameObject.SetActive(false);
				}
				mCurrentText.gameObject.SetActive(true);
			} else {
				return;
			}
		} else if (isTools) {
			for (int i = 0; i < this.mGoalsText.Length; i++) {
				mGoalsText[i].SetActive(false);
			}
			for (int i = 0; i < this.mBarrierText.Length; i++) {
				mBarrierText[i].SetActive(false);
			}
			for (int i = 0; i < this.mRulsText.Length; i++) {
				mRulsText[i].SetActive(false);
			}
			if (mPageNumber >= 1 && mPageNumber <= 3) {
				mCurrentText = mTools.transform.FindChild("text" + mPageNumber.ToString());
				if (mPageNumber != mPrePageNumber) {
					mPreText = mTools.transform.FindChild("text" + mPrePageNumber.ToString());
					mPreText.gameObject.SetActive(false);
				}
				mCurrentText.gameObject.SetActive(true);
			} else {
				return;
			}
		}
	}
}
