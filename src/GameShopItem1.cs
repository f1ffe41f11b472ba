/*
 * Renders one goods cell in the shop grid and opens the purchase panel for it. Assigning Data
 * redraws the cell at once, copying the id and both prices that the buy click later passes on. A
 * positive limit shows the limited mark. For three special items, the cell turns grey and
 * unbuyable once the player's matching counter reaches the limit.
 */
using UnityEngine;

public class GameShopItem1 : GH_GridItem
{
	public tk2dSprite icon;
	public tk2dSprite iconLable;
	public tk2dTextMesh originalNum;
	public tk2dTextMesh blueNum;
	public tk2dUIItem buyBtn;
	public tk2dTextMesh nameText;
    public tk2dSprite xianliang;
    public tk2dTextMesh num;
	private int buyId;
	private int original;
	private int blue;
    private bool isBuy = true;

    public override object Data
    {
        get
        {
            return base.Data;
        }
        set
        {
            base.Data = value;
            ShowShopItem();
        }
    }

    public void ShowShopItem()
    {
        // Data must be a GameShopData, or the cast throws.
        GameShopData data = (GameShopData)Data;
        icon.SetSprite(data.icon);
        iconLable.gameObject.SetActive(data.isDaze);
        originalNum.Text = data.originalPrice.ToString();
        blueNum.Text = data.bluePrice.ToString();
        nameText.Text = data.name;
        buyId = data.buyid;
        original = data.originalPrice;
        blue = data.bluePrice;
        num.Text = "x" + data.num.ToString();
        int limit = int.Parse(data.isXian);
        bool hasLimit = limit > 0;
        xianliang.gameObject.SetActive(hasLimit);
        // A reused cell starts buyable with the plain mark; a reached limit below greys it.
        isBuy = true;
        xianliang.SetSprite("shop_限量");
        if (hasLimit)
        {
            // Other limited goods keep the mark but stay buyable.
            switch (buyId)
            {
                case (int)GH_GameDefine.emItemSpecialID.delete:
                    // Example: with limit 3, a counter of 3 or more greys the cell, while 2 leaves
                    // it buyable.
                    if (GH_LocalPlayer.mDeleteFruit >= limit)
                    {
                        isBuy = false;
                        xianliang.SetSprite("shop_限量灰");
                    }
                    break;
                case (int)GH_GameDefine.emItemSpecialID.goon:
                    if (GH_LocalPlayer.mLevelGoOn >= limit)
                    {
                        isBuy = false;
                        xianliang.SetSprite("shop_限量灰");
                    }
                    break;
                case (int)GH_GameDefine.emItemSpecialID.bag:
                    if (GH_LocalPlayer.mSmallLifeBag >= limit)
                    {
                        isBuy = false;
                        xianliang.SetSprite("shop_限量灰");
                    }
                    break;
            }
        }
    }
	void Start () 
	{
		buyBtn.OnClick += new System.Action(BuyOnMsg);
	}
	
	void BuyOnMsg()
	{
        // Buyable cells open the purchase panel with the id, list price and blue price. Other
        // cells only pop a short tip for 0.75 seconds.
        if (isBuy)
        {
            GameObject uiObj = null;
            if (GH_UIManager.Show("_PanelItemBuy", ref uiObj))
            {
                GH_PanelItemBuy item = null;
                item = uiObj.GetComponent<GH_PanelItemBuy>();
                item.Show(buyId, original, blue, false);
            }
        }
        else
        {
            GH_PopTips.Show("已到上限，请明天再购买",0.75f);
        }
	}
}
