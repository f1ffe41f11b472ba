/*
 * Holds the token-shop panel. Awake publishes mInstance, and SetTokenContent passes an amount and
 * a cost to the GH_TokenItemDefine on one mItem slot. SetLanZuanState picks the button sprite from
 * a state flag. Closing hides the panel and, when mIsAddScore is set, clears it and unpauses
 * GH_PanelAddScore.
 */
using UnityEngine;

public class GH_PanelBuyToken : MonoBehaviour 
{
	public static GH_PanelBuyToken mInstance = null;
	public tk2dSprite	mLanZuanButton;
	public GameObject[]	mItem = new GameObject[4];
	public GameObject	mPCRoot;
	public GameObject	mMRoot;

	public static bool mIsAddScore = false;
	public static int mNeedToken;
	public static bool mIsBuyInQPoint;
	void Awake()
	{
		mInstance = this;
	}

	void Start()
	{
		mMRoot.SetActive(true);
	}

	public void OnCloseClick()
	{
		if(mIsAddScore)
		{
			GH_PanelAddScore.mPause = false;
			mIsAddScore = false;
		}
		GH_UIManager.Hide("_PanelBuyToken");
	}

	public void SetTokenContent(int index, int num, int cost)
	{
		// Indices at or past mItem.Length are ignored; four slots accept 0 to 3.
		if(index + 1 > mItem.Length)
			return;

		GH_TokenItemDefine itemDefine = mItem[index].GetComponent<GH_TokenItemDefine>();
		itemDefine.SetItemInfo(num, cost);
	}

	public void SetLanZuanState(int state)
	{
		//0未开通、1开通
		if(state > 0)
		{
			mLanZuanButton.SetSprite("lz_xufei");
		}
		else
		{
			mLanZuanButton.SetSprite("lz_kaitong");
		}
	}

	private void KaiTongLanZuan()
	{
		PF_Window.OpenWd_vipBox();
	}
}
