/*
 * Drives one entry of the add-score panel. SetStarInfo shows the original and new star ratings
 * side by side. SetTokenText fills the price, bonus-rate and point labels, and switches to an
 * item-count view when the player holds the shuangbei item. The add button stores this entry's
 * itemIndex in the shared mLastIndex, pauses the panel countdown through GH_PanelAddScore.mPause,
 * and requests bonus info with the current score.
 */
using System.Collections.Generic;
using UnityEngine;

public class GH_AddScoreItem : MonoBehaviour
{
	/// <summary>
	/// This value is shared by all entries, and -1 means no entry is chosen. GH_PanelAddScore
	/// resets it to -1 before it reports the level result.
	/// </summary>
	public static int mLastIndex = -1;

	public EasyFontTextMesh mQPointText;
	public EasyFontTextMesh mBlueQPointText;
	public EasyFontTextMesh mTokenText;
	public EasyFontTextMesh mRateText;
	public EasyFontTextMesh mRMBText;
	public EasyFontTextMesh itemNum;
	public GameObject mRMBRoot;
	public GameObject mNotEnoughToken;
	public GameObject mEnoughToken;
	public GameObject mItem;
	public tk2dSprite mPointSprite;
	public tk2dSprite mOrgStar1;
	public tk2dSprite mOrgStar2;
	public tk2dSprite mOrgStar3;
	public tk2dSprite mCurStar1;
	public tk2dSprite mCurStar2;
	public tk2dSprite mCurStar3;
	private bool isItem;
	public int itemIndex;

	private void Start()
	{
	}

	public void SetStarInfo(int orgStar, int curStar)
	{
		// Equal ratings hide every star and the arrow sprite. When orgStar exceeds curStar, the
		// stars keep their previous state.
		if (orgStar == curStar)
		{
			mOrgStar1.gameObject.SetActive(false);
			mOrgStar2.gameObject.SetActive(false);
			mOrgStar3.gameObject.SetActive(false);
			mCurStar1.gameObject.SetActive(false);
			mCurStar2.gameObject.SetActive(false);
			mCurStar3.gameObject.SetActive(false);
			mPointSprite.gameObject.SetActive(false);
		}
		else if (orgStar < curStar)
		{
			mPointSprite.gameObject.SetActive(true);
			mOrgStar1.gameObject.SetActive(true);
			mCurStar1.gameObject.SetActive(true);
			// An original rating of 0 shows a single grey star, and ratings of 1 to 3 light that
			// many original stars.
			if (orgStar == 0)
			{
				mOrgStar1.SetSprite("paneladd_stargrey");
				mOrgStar2.gameObject.SetActive(false);
				mOrgStar3.gameObject.SetActive(false);
			}
			else
			{
				mOrgStar1.SetSprite("paneladd_starlight");
				if (orgStar == 1)
				{
					mOrgStar2.gameObject.SetActive(false);
					mOrgStar3.gameObject.SetActive(false);
				}
				else if (orgStar == 2)
				{
					mOrgStar2.gameObject.SetActive(true);
					mOrgStar3.gameObject.SetActive(false);
				}
				else if (orgStar == 3)
				{
					mOrgStar2.gameObject.SetActive(true);
					mOrgStar3.gameObject.SetActive(true);
				}
			}
			// mCurStar1 is always shown here. A curStar of 2 or 3 adds the second and third stars,
			// and other values leave those two as they were.
			if (curStar == 2)
			{
				mCurStar2.gameObject.SetActive(true);
				mCurStar3.gameObject.SetActive(false);
			}
			else if (curStar == 3)
			{
				mCurStar2.gameObject.SetActive(true);
				mCurStar3.gameObject.SetActive(true);
			}
		}
	}

	public void SetTokenText(int token, int rate, int qPoint, int blueQPoint)
	{
		// isItem starts false and becomes true only when the item-count view replaces the price.
		isItem = false;
		mTokenText.Text = token.ToString();
		mRateText.Text = "+" + rate.ToString() + "%";
		mQPointText.Text = qPoint.ToString();
		mBlueQPointText.Text = blueQPoint.ToString();
		mEnoughToken.SetActive(false);
		mRMBRoot.SetActive(true);
		mNotEnoughToken.SetActive(false);
		mItem.SetActive(false);
		GH_LocalPlayer player = GH_LocalPlayer.Instance();
		Dictionary<int, int> itemCounts = player.mMapItemCount;
		// Owning the double badge replaces the price display with the item count.
		if (itemCounts.ContainsKey((int)EnumItemType.shuangbei) && itemCounts[(int)EnumItemType.shuangbei] > 0)
		{
			itemNum.Text = "x" + itemCounts[(int)EnumItemType.shuangbei].ToString();
			mEnoughToken.SetActive(false);
			mNotEnoughToken.SetActive(false);
			mRMBRoot.SetActive(false);
			mItem.SetActive(true);
			isItem = true;
		}
	}

	public void OnAddButtonClick()
	{
		mLastIndex = itemIndex;
		GH_PanelAddScore.mPause = true;
		Net_Post.OnRequestBonusInfo(itemIndex, GH_DropScore.instance.score, 2);
	}
}
