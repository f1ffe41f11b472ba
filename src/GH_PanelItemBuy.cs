// Item purchase panel ("_PanelItemBuy"): the item, its price, how many to buy and the player's tokens.
using UnityEngine;

public class GH_PanelItemBuy : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; after Hide destroys the panel it compares equal to null.
	/// </summary>
	public static GH_PanelItemBuy instance = null;

	public tk2dSprite		mIcon;
	public EasyFontTextMesh	mNameText;
	public EasyFontTextMesh	mDescText;
	public EasyFontTextMesh	mPriceText;
	public EasyFontTextMesh	mTokenPriceText;
	public EasyFontTextMesh	mCountText;
	public EasyFontTextMesh	mTotalPriceText;
	public EasyFontTextMesh	mTokenText;
	public GH_ButtonState	mButtonSub;

	protected int mItemID;
	protected int mCostPrice;
	protected int mCount = 1;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// From the shop (serverPrice false) price is the list price and tokenPrice what one item
	/// costs in tokens. From the item info reply (serverPrice true) price is the token cost and
	/// tokenPrice its Q-point price. The count starts at one.
	/// </summary>
	public void Show(int itemId, int price, int tokenPrice, bool serverPrice)
	{
		gameObject.SetActive(true);
		mItemID = itemId;
		mCostPrice = serverPrice ? price : tokenPrice;
		mCount = 1;

		GH_ObjDefine define = null;
		if (GH_ObjDefineManager.instance.Get(itemId, ref define))
		{
			mIcon.SetSprite(define.mIcon);
			mNameText.Text = define.mBaseRes;
			mDescText.Text = define.mDesc;
		}
		mPriceText.Text = price.ToString();
		mTokenPriceText.Text = tokenPrice.ToString();
		mButtonSub.SetEnable(false);
		SetCountText();
		RefreshToken();
	}

	public void Hide()
	{
		GH_UIManager.Hide("_PanelItemBuy");
	}

	/// <summary>
	/// The player's tokens, and the total in the warning colour while they fall short.
	/// </summary>
	public void RefreshToken()
	{
		int rtoken = GH_LocalPlayer.Instance().GetProperty(emPP.pp_daibi);
		mTokenText.Text = rtoken.ToString();
		if (rtoken >= mCostPrice * mCount)
		{
			mTotalPriceText.SetColor(Color.white);
		}
		else
		{
			mTotalPriceText.SetColor(GH_PanelBuyLife1.mTextColor);
		}
	}

	protected void SetCountText()
	{
		mCountText.Text = mCount.ToString();
		mTotalPriceText.Text = (mCostPrice * mCount).ToString();
	}

	public void OnAddButtonClick()
	{
		mCount++;
		mButtonSub.SetEnable(true);
		SetCountText();
		RefreshToken();
	}

	public void OnSubButtonClick()
	{
		// Never drops below one item.
		if (mCount <= 1)
		{
			return;
		}
		mCount--;
		if (mCount <= 1)
		{
			mButtonSub.SetEnable(false);
		}
		SetCountText();
		RefreshToken();
	}

	/// <summary>
	/// The server charges the tokens; its reply hides the panel, or opens the token shop when
	/// they fall short.
	/// </summary>
	public void OnBuyButtonClick()
	{
		Net_Post.OnItemBuy(mItemID, mCount);
	}

	public void OnCloseButtonClick()
	{
		Hide();
	}
}
