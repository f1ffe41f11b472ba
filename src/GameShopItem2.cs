/*
 * Shows one fixed package on the shop's package page. Type 1, 2 or 3 selects item 8500, 8501 or
 * 8502, and Show reads its prices from the goods table. RefushUI sets the remaining seconds. Only
 * a type 1 package counts them down each second in Update, swaps its two buy views, and refuses
 * purchase until the count runs out.
 */
using UnityEngine;

public class GameShopItem2 : GH_GridItem
{
    public tk2dUIItem btnBuy;
    public tk2dSprite icon;
    public tk2dSprite iconLable;
    public tk2dTextMesh originalNum;
    public tk2dTextMesh blueNum;
    public tk2dTextMesh outTime;
    public GameObject[] buyUI;
    public int type = 0;
    private float datatime;//计数
    private int alltime;
    private int itemId;
    private int price;
    private int qbprice;
    private bool isBuy = true;
    
    // Use this for initialization
    void Start()
    {
        btnBuy.OnClick += new System.Action(BuyOnMsg);
    }

    void Update()
    {
        if (type == 1)
        {
             if (alltime > 0)
            {
                datatime += Time.deltaTime;
                // Resetting to zero drops the surplus, so each tick lasts at least one second.
                if (datatime >= 1)
                {
                    alltime--;
                    // More than two whole days shows a day count rounded up: 200000 seconds is 2
                    // days plus a remainder, so it shows 3. Anything shorter uses the time format.
                    if (alltime / (24 * 3600) > 1)
                    {
                        int t = alltime % (24 * 3600) == 0 ? alltime / (24 * 3600) : (alltime / (24 * 3600)) + 1;
                        outTime.Text = t + "天";
                    }
                    else
                    {
                        outTime.Text = GH_Application.TimeFormat1(alltime);
                    }
                    datatime = 0;
                    RefushUI(alltime);
                }
            }
        }
    }
    public void Show()
    {
        switch (type)
        {
            case 1:
                itemId = 8500;
                price = ItemPrice.BuyShop(itemId).price;
                qbprice = ItemPrice.BuyShop(itemId).qbprice;
                break;
            case 2:
                itemId = 8501;
                price = ItemPrice.BuyShop(itemId).price;
                qbprice = ItemPrice.BuyShop(itemId).qbprice;
                break;
            case 3:
                itemId = 8502;
                price = ItemPrice.BuyShop(itemId).price;
                qbprice = ItemPrice.BuyShop(itemId).qbprice;
                break;
            
            // Any other type keeps the previous itemId, which is 0 at first, for the labels below.
            default:
                break;
        }
        originalNum.Text = "原价:"+ItemPrice.BuyShop(itemId).price;
        blueNum.Text = "打包价:" + ItemPrice.BuyShop(itemId).qbprice;
    }
    public void RefushUI(int time)
    {
        alltime = time;
        if (type == 1)
        {
            // buyUI[0] shows once the time has run out, and buyUI[1] shows while it is still
            // running.
            if (time < 1)
            {
                buyUI[0].gameObject.SetActive(true);
                buyUI[1].gameObject.SetActive(false);
            }
            else
            {
                buyUI[0].gameObject.SetActive(false);
                buyUI[1].gameObject.SetActive(true);
            }
        }
    }

    void BuyOnMsg()
    {
        if (type == 1)
        {
            // Type 1 buys only after the countdown ends; other types go straight to BuyShop.
            if (alltime < 1)
            {
                this.BuyShop();
            }
            else
            {
                GH_PopTips.Show("请持续时间结束后再购买", 0.75f);
            }
        }
        else
        {
            this.BuyShop();
        }   
    }

    void BuyShop()
    {
        if (isBuy)
        {
            GameObject uiObj = null;
            if (GH_UIManager.Show("_PanelItemBuy", ref uiObj))
            {
                uiObj.GetComponent<GH_PanelItemBuy>().Show(itemId, price, qbprice, false);
            }
        }
    }
}
