/*
 * Drives a panel for buying lives with tokens and for using or buying two life items.
 * SetSingleLifePrice supplies the per-life prices that every total and token check multiplies by
 * lifeCount. UpdatePanelText calls Init, restarts lifeCount and sets the add and subtract buttons
 * and the price colour. The add, subtract and max handlers keep lifeCount at one or more, and when
 * adding no higher than the lives missing; they refresh the count and totals as they go, and
 * OnBuyButtonClick sends the purchase with that count. The static mEnterFromAdd picks which of two
 * description groups is shown, and Update refreshes the life and recovery-time text about once a
 * second.
 */
using System.Collections.Generic;
using UnityEngine;

public class GH_PanelBuyLife1 : MonoBehaviour
{
    private static GH_PanelBuyLife1 mInstance = null;
    private int	ePrice;				// 1生命点需要多少代币
	/// <summary>
	/// Per-life prices in two other currencies; they only scale the displayed totals and are never
	/// checked against a balance.
	/// </summary>
	private int mQPointPrice;
    private int mBlueQPointPrice;
	private int	mLife;
	private int mRecoverTime;
	public	int	LifeCount
	{
		get{return lifeCount;}
	}
		
	/// <summary>
	/// Number of lives chosen for purchase; every path keeps it at one or more.
	/// </summary>
	private int							lifeCount = 1;
	protected bool mEnableTimeCoolDown = true;
	
	//元素
	public static Color		mTextColor = new Color(170/255.0f, 51/255.0f, 0, 1);
    /// <summary>
    /// Static, so it can be set before the panel is shown. True selects mDescRoot and mTimeText;
    /// false selects mDescRoot1, mTimeText1 and the three-life text and count.
    /// </summary>
    public static bool mEnterFromAdd = true;
	public tk2dTextMesh		mCountText;
	public tk2dTextMesh		mTotalPriceText;
    public tk2dTextMesh mTotalPriceQPointText;
    public tk2dTextMesh mTotalPriceBlueQPointText;
	public GameObject		mEnoughDesc;
	public GameObject		mNotEnoughDesc;
	public tk2dTextMesh		mCurrentLifeText;
	public tk2dTextMesh		mTimeText;
    public tk2dTextMesh mCurrentLifeText1;
    public tk2dTextMesh mTimeText1;
    public GameObject mDescRoot;
    public GameObject mDescRoot1;

	public GH_ButtonState	mButtonAdd;
	public GH_ButtonState 	mButtonSub;

    public tk2dTextMesh mEXDay1;
    public tk2dTextMesh mEXDay2;
    public tk2dSprite mBtnBuy1;
    public tk2dSprite mBtnBuy2;
    public tk2dSprite xian;
    //--------------------------------------------------------------
    void Awake()
    {
        mInstance = this;
    }

    public static GH_PanelBuyLife1 Instance()
    {
        return mInstance;
    }
	//--------------------------------------------------------------
  	public void Init()
	{
		//设置货币显示初始值
		ShowAddToken(false);
        Dictionary<int, int> itemCountMap = GH_LocalPlayer.Instance().mMapItemCount;
       

        // The limit marker switches sprites once mSmallLifeBag reaches the GameShop limit for item
        // 8013.
        if (GH_LocalPlayer.mSmallLifeBag >= GameShop.GetLimitNum(8013))
        {
            xian.SetSprite("shop_限量灰");
        }
        else
        {
            xian.SetSprite("shop_限量");
        }

        // Each of the two items shows its owned count, with the use sprite when at least one is
        // owned; otherwise it shows the buy sprite, and a missing key is treated as a count of 0.
        if (itemCountMap.ContainsKey(8012))
        {
            if (itemCountMap[8012] > 0)
            {
                mBtnBuy1.SetSprite("shop_使用按钮");
            }
            else
            {
                mBtnBuy1.SetSprite("shop_购买按钮");
            }
            mEXDay1.Text = "x" + itemCountMap[8012].ToString();
        }
        else
        {
            mBtnBuy1.SetSprite("shop_购买按钮");
            mEXDay1.Text = "x" + 0;
        }

        if (itemCountMap.ContainsKey(8013))
        {
            if (itemCountMap[8013] > 0)
            {
                mBtnBuy2.SetSprite("shop_使用按钮");
            }
            else
            {
                mBtnBuy2.SetSprite("shop_购买按钮");
            }
            mEXDay2.Text = "x" + itemCountMap[8013].ToString();
        }
        else
        {
            mBtnBuy2.SetSprite("shop_购买按钮");
            mEXDay2.Text = "x" + 0;
        }


        if (mEnterFromAdd)
        {
            mDescRoot.SetActive(true);
            mDescRoot1.SetActive(false);
            mTimeText.Text = GH_LifeRecoverTime.mInstance.GetRefreshTime();
        }
        else
        {
            mDescRoot1.SetActive(true);
            mDescRoot.SetActive(false);
            mTimeText1.Text = GH_LifeRecoverTime.mInstance.GetRefreshTime();
        }
	}
	//--------------------------------------------------------------
	public void OnAddButtonClick()
	{
		// Increments first and rolls back if rLife + lifeCount would pass maxLife. Example: with
		// life 3, max 5 and count 1, a click makes the count 2; 3 + 2 = 5 is allowed, and because
		// it equals max, the add button is disabled.
		lifeCount++;

		GH_LocalPlayer local = GH_LocalPlayer.Instance();
		int rLife = local.GetProperty(emPP.pp_life);		
		int maxLife = local.GetProperty(emPP.pp_maxlife);
		int rtoken = local.GetProperty(emPP.pp_daibi);

		if(rLife + lifeCount > maxLife)
		{
			lifeCount--;
			return;
		}
		
		if(rLife + lifeCount >= maxLife)
		{
			
			mButtonAdd.SetEnable(false);
		}

		mButtonSub.SetEnable(true);
		
		// Only turns the warning on; OnSubButtonClick, RefreshToken and UpdatePanelText turn it
		// off.
		if(rtoken < ePrice * lifeCount)
		{
			mTotalPriceText.SetColor(mTextColor);
			ShowAddToken(true);
		}

		SetLifeCountText(lifeCount);
		SetTotalPriceText();
        if (mEnterFromAdd)
        {
            mTimeText.Text = GH_LifeRecoverTime.mInstance.GetRefreshTime();
        }
        else
        {
            mTimeText1.Text = GH_LifeRecoverTime.mInstance.GetRefreshTime();
        }
	}

    void OnClickMaxLife1()
    {
     
        GH_LocalPlayer local = GH_LocalPlayer.Instance();
        Dictionary<int, int> itemCountMap = GH_LocalPlayer.Instance().mMapItemCount;
        // Prices are read as strings and parsed only on the buy path; int.Parse throws if the shop
        // value is not a number.
        string BluePrice = GameShopReadData.GetAllShop("8012", "BluePrice");
        string PPrice = GameShopReadData.GetAllShop("8012", "Price");
        // An owned item is used when life is below max, and otherwise a tip is shown; a missing
        // key or a zero count opens the item-buy panel with both prices.
        if (itemCountMap.ContainsKey(8012))
        {
            if (itemCountMap[8012] > 0)
            {
                int rLife = local.GetProperty(emPP.pp_life);
                int maxLife = local.GetProperty(emPP.pp_maxlife);
                if (rLife < maxLife)
                    Net_Post.OnItemUse(8012);
                else
                    GH_PopTips.Show("生命已满，不能使用", 0.75f);
            }
            else
            {
                GameObject panel = null;

                if (GH_UIManager.Show("_PanelItemBuy", ref panel, emUIArea.mid_center))
                {
                    GH_PanelItemBuy panel_buy = null;
                    panel_buy = panel.GetComponent<GH_PanelItemBuy>();

                    panel_buy.Show(8012, int.Parse(PPrice), int.Parse(BluePrice), false);
                }
            }
        }
        else
        {
            GameObject panel = null;

            if (GH_UIManager.Show("_PanelItemBuy", ref panel, emUIArea.mid_center))
            {
                GH_PanelItemBuy panel_buy = null;
                panel_buy = panel.GetComponent<GH_PanelItemBuy>();

                panel_buy.Show(8012, int.Parse(PPrice), int.Parse(BluePrice), false);
            }
        }
    }

    void OnClickMaxLife2()
    {
        GH_LocalPlayer local = GH_LocalPlayer.Instance();
        Dictionary<int, int> itemCountMap = GH_LocalPlayer.Instance().mMapItemCount;
        string BluePrice = GameShopReadData.GetAllShop("8013", "BluePrice");
        string PPrice = GameShopReadData.GetAllShop("8013", "Price");

        // Same flow as OnClickMaxLife1, except that a zero count at or above the mSmallLifeBag
        // limit shows a tip instead of the buy panel; a missing key still opens the panel without
        // that check.
        if (itemCountMap.ContainsKey(8013))
        {
            if (itemCountMap[8013] > 0)
            {
                int rLife = local.GetProperty(emPP.pp_life);
                int maxLife = local.GetProperty(emPP.pp_maxlife);
                if (rLife < maxLife)
                    Net_Post.OnItemUse(8013);
                else
                    GH_PopTips.Show("生命已满，不能使用", 0.75f);
            }
            else if (GH_LocalPlayer.mSmallLifeBag >= GameShop.GetLimitNum(8013))
            {
                GH_PopTips.Show("已到上限，请明天再购买", 0.75f);
            }
            else
            {
                GameObject panel = null;

                if (GH_UIManager.Show("_PanelItemBuy", ref panel, emUIArea.mid_center))
                {
                    GH_PanelItemBuy panel_buy = null;
                    panel_buy = panel.GetComponent<GH_PanelItemBuy>();

                    panel_buy.Show(8013, int.Parse(PPrice), int.Parse(BluePrice), false);
                }
            }
        }
        else
        {
            GameObject panel = null;

            if (GH_UIManager.Show("_PanelItemBuy", ref panel, emUIArea.mid_center))
            {
                GH_PanelItemBuy panel_buy = null;
                panel_buy = panel.GetComponent<GH_PanelItemBuy>();

                panel_buy.Show(8013, int.Parse(PPrice), int.Parse(BluePrice), false);
            }
        }
    }
	//--------------------------------------------------------------
	public void OnSubButtonClick()
	{
        if (lifeCount <= 1)
		{
			return;
		}
		lifeCount--;
		
		SetLifeCountText(lifeCount);
		SetTotalPriceText();

		GH_LocalPlayer local = GH_LocalPlayer.Instance();

		int rtoken = local.GetProperty(emPP.pp_daibi);

		// Enough tokens again resets the warning.
		if(rtoken >= ePrice * lifeCount)
		{
			mTotalPriceText.SetColor(Color.white);
			ShowAddToken(false);
		}

		// Subtract is disabled once the count reaches one, and add is re-enabled after any
		// decrement.
		if(lifeCount <= 1)
		{
			mButtonSub.SetEnable(false);
		}
		mButtonAdd.SetEnable(true);
	}
	//--------------------------------------------------------------
	public void OnCloseButtonClick()
	{
		GH_UIManager.Hide("_PanelBuyLife1");
	}
	//--------------------------------------------------------------
	public void OnBuyButtonClick()
	{
		// Only sends the request with lifeCount; nothing on the panel changes in this method.
		Net_Post.OnPurchase((int)EnumPurchaseInfoType.CMD_PURCHASE_BUY_INFO_LIFE,1,lifeCount);
	}
	//--------------------------------------------------------------
	public void OnMaxButtonClick()
	{
		GH_LocalPlayer local = GH_LocalPlayer.Instance();
		
		int rLife = local.GetProperty(emPP.pp_life);
		int maxLife = local.GetProperty(emPP.pp_maxlife);
		int rtoken = local.GetProperty(emPP.pp_daibi);

		// Selects exactly the missing lives, and one when life is already full.
		lifeCount = maxLife - rLife;
		if(lifeCount < 1)
		{
			lifeCount = 1;
		}
		SetLifeCountText(lifeCount);
		SetTotalPriceText();
		if(rtoken < ePrice * lifeCount)
		{
			mTotalPriceText.SetColor(mTextColor);
			ShowAddToken(true);
		}

		// Add is disabled because the count sits at the cap, and subtract stays enabled only if
		// there is more than one to remove. Example: life 2 and max 5 give lifeCount 3, and every
		// total is multiplied by 3.
		mButtonAdd.SetEnable(false);
		mButtonSub.SetEnable(lifeCount > 1);
	}
	//--------------------------------------------------------------
	public void RefreshToken()
	{
		GH_LocalPlayer local = GH_LocalPlayer.Instance();

		int rtoken = local.GetProperty(emPP.pp_daibi);
		
		// Sets the warning in both directions from the current balance. Example: ePrice 10,
		// lifeCount 3 and a balance of 25 give 25 < 30, so the total turns mTextColor and the
		// prompt is shown.
		if(rtoken >= ePrice * lifeCount)
		{
			mTotalPriceText.SetColor(Color.white);
			ShowAddToken(false);
		}
		else
		{
			mTotalPriceText.SetColor(mTextColor);
			ShowAddToken(true);
		}
	}
	//--------------------------------------------------------------
	public void UpdatePanelText()
	{
		// Init runs first, so the item sprites and the recovery time are current before lifeCount
		// restarts at 1.
		Init();

		SetLifeText();
		lifeCount = 1;
		GH_LocalPlayer local = GH_LocalPlayer.Instance();

		int rLife = local.GetProperty(emPP.pp_life);

        // When mEnterFromAdd is false, the count is raised to the lives still needed to reach
        // three: life 1 gives 2, and life at three or more keeps 1.
        if (!mEnterFromAdd && (lifeCount + rLife) < 3)
        {
            lifeCount = 3 - rLife;
        }
					
		SetLifeCountText(lifeCount);
		SetTotalPriceText();
		if(lifeCount <= 1)
		{
			mButtonSub.SetEnable(false);
		}
		else
		{
			mButtonSub.SetEnable(true);
		}
		
		int maxLife = local.GetProperty(emPP.pp_maxlife);
	
		// Add is disabled when the chosen count already fills life to max.
		if(rLife + lifeCount >= maxLife)
		{
			mButtonAdd.SetEnable(false);
		}
		else
		{
			mButtonAdd.SetEnable(true);
		}
		
		int rtoken = local.GetProperty(emPP.pp_daibi);
		
		if(rtoken >= ePrice * lifeCount)
		{
			mTotalPriceText.SetColor(Color.white);
			ShowAddToken(false);
		}
		else
		{
			mTotalPriceText.SetColor(mTextColor);
			ShowAddToken(true);
		}
	}
	//--------------------------------------------------------------
	public void SetLifeText()
	{
		GH_LocalPlayer local = GH_LocalPlayer.Instance();
		
		mLife = local.GetProperty(emPP.pp_life);
        if (mEnterFromAdd)
        {
            mCurrentLifeText.Text = "现有生命" + mLife + "点";
        }
        else
        {
            // The message assumes a three-life entry requirement.
            mCurrentLifeText1.Text = "还需" + (3 - mLife) + "点生命才能进入关卡";
        }

	}
	//--------------------------------------------------------------
	public void SetLifeCountText(int count)
	{
		mCountText.Text = (string.Empty + count);
	}
	//--------------------------------------------------------------
	public void SetTotalPriceText()
	{
        // Each total is lifeCount times its per-life price; 3 lives at 10, 20 and 15 show 30, 60
        // and 45.
        int pPrice = lifeCount * ePrice;
        int qPrice = lifeCount * mQPointPrice;
        int bqPrice = lifeCount * mBlueQPointPrice;
		mTotalPriceText.Text = pPrice.ToString();
        mTotalPriceQPointText.Text = qPrice.ToString();
        mTotalPriceBlueQPointText.Text = bqPrice.ToString();
	}
	//-----------------------------------------------------------------
	public void SetSingleLifePrice(int price,int qPoint,int blueQPoint)
	{
		ePrice = price;
        mQPointPrice = qPoint;
        mBlueQPointPrice = blueQPoint;
	}
	//------------------------------------------------------------------
	public void SetCurrentTokenText()
	{
		GH_LocalPlayer local = GH_LocalPlayer.Instance();
	}
	//------------------------------------------------------------------
	public void ShowAddToken(bool flag)
	{
        mEnoughDesc.SetActive(true);
	}

	private float	mRefreshTime = 0;
	void Update()
	{
		// Frame time accumulates and the text refreshes once at least a second has passed; the
		// counter then restarts from 0, so time past the second is dropped.
		if(mRefreshTime >=1)
		{
            SetLifeText();
            if (mEnterFromAdd)
            {
                mTimeText.Text = GH_LifeRecoverTime.mInstance.GetRefreshTime();
            }
            else
            {
                mTimeText1.Text = GH_LifeRecoverTime.mInstance.GetRefreshTime();
            }
            mRefreshTime = 0;
		}
		mRefreshTime += Time.deltaTime;
	}
}
