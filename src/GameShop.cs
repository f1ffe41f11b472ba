/*
 * Runs the shop window with two tabs: tab 1 shows the fixed package page with a remaining time,
 * and tab 2 shows a paged grid of goods. Each tab switch swaps the tab sprites and rebuilds the
 * static goods list from the show table, filtered by tab. The list then goes to the grid along
 * with a page label. Loading also records each listed good's purchase limit in a static map
 * queried by GetLimitNum.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class BuyShop
{
    public static void BuyShoping(int shoptype, int shopId)
    {
    }
}


public class GameShop : MonoBehaviour {

	public tk2dTextMesh pagetext;
	public tk2dUIItem btnChaozhi;
	public tk2dUIItem btnYouHui;
	public tk2dSprite youhuiIcon;
	public tk2dSprite chaozhiIcon;
	public GH_DataGrid data;
    public GameShopPage2 chaozhiPage;
    private int time;

    private static Dictionary<int, int> maxLimitNum = new Dictionary<int, int>();

    static ArrayList list = new ArrayList();
    public static bool mReadflag2 = false;
	void Start () {
		btnChaozhi.OnClick += new Action(ChaoZhiClick);
		btnYouHui.OnClick += new Action(YouHuiClick);
	}

    public void ShowShop(int _time)
    {
        // The time is stored before the tab opens so that the package page receives it.
        time = _time;
        ReadShopData("1");
        gameObject.SetActive(true);
    }
    public void Show()
    {
        YouHuiClick();
    }

	void OnClose(){
		gameObject.SetActive(false);
	}

	public void ChaoZhiClick(){
		ReadShopData("1");
		
	}
	public void YouHuiClick(){
        ReadShopData("2");			
	}

	void ReadShopData(string typeId)
	{
        switch (typeId)
        {
            case "1":
                chaozhiPage.Show(time);
                youhuiIcon.SetSprite("shop_分页-优惠促销-未选");
                chaozhiIcon.SetSprite("shop_分页-超值套装-选中");
                data.gameObject.SetActive(false);
                break;
            case "2":
                chaozhiPage.gameObject.SetActive(false);
                youhuiIcon.SetSprite("shop_分页-优惠促销-选中");
                chaozhiIcon.SetSprite("shop_分页-超值套装-未选");
                data.gameObject.SetActive(true);
                mReadflag2 = true;
                break;
            // Type 3 and unknown types change no view, but the list is still reloaded below.
            case "3":
                break;
            default:
                break;
        }
		LoadShopData (typeId);
		AddItemList ();
		
	}

	public void AddItemList()
	{
		data.DataProvider = list;
		// The page label reads current/total, as the grid reports them.
		pagetext.Text = "" + data.CurrentPage + "/" + data.TotalPage;
	}

	public void PageDown()
	{
		data.nextPage();
		pagetext.Text = "" + data.CurrentPage + "/" + data.TotalPage;
	}

	public void PageUp()
	{
		data.prePage();
		pagetext.Text = "" + data.CurrentPage + "/" + data.TotalPage;
	}

    public static int GetLimitNum(int itemid)
    {
        // Goods that were never loaded have a limit of 0.
        if (maxLimitNum.ContainsKey(itemid))
        {
            return maxLimitNum[itemid];
        }
        else
        {
            return 0;
        }
    }

	public static void LoadShopData(string typeid)
	{
        list.Clear();
	    // Show-table rows are read by ids "1" up to one below the row count. Every numeric cell
	    // goes through int.Parse, which throws on text that is not a number.
	    for (int i = 1; i < GameShopReadData.ShowShopCount(); i++)
		{

			string id = GameShopReadData.GetShowShop (""+i, "GoodsID");
            string tabId = GameShopReadData.GetShowShop("" + i, "Tab");

            string num = GameShopReadData.GetAllShop(id, "ItemNum");
            string indexName = GameShopReadData.GetAllShop(id, "GoodsName");
            string blueprice = GameShopReadData.GetAllShop(id, "BluePrice");
			string price = GameShopReadData.GetAllShop (id, "Price");
            string icon = GameShopReadData.GetShowShop(""+i, "Icon");

            string isDaze = GameShopReadData.GetShowShop("" + i, "IsDiscount");
            string isXian = GameShopReadData.GetShowShop("" + i, "IsLimit");
			if(tabId == typeid)
			{
                GameShopData data = new GameShopData();
				data.icon = icon;
				data.originalPrice = int.Parse(price);
				data.name = indexName;
				data.num = int.Parse(num);
				data.buyid = int.Parse(id);
				data.bluePrice = int.Parse(blueprice);
			    data.isDaze = isDaze == "1";
                data.isXian = isXian;					
				list.Add(data);
                // A good listed again overwrites its earlier limit.
                maxLimitNum[int.Parse(id)] = int.Parse(isXian);
			}
		}
	}
}

/// <summary>
/// One good as built by LoadShopData. isDaze is true only for the text "1", and isXian keeps the
/// raw limit text for the cell to parse.
/// </summary>
public class GameShopData
{
	public string miaoshu;
	public string icon;
	public int originalPrice;
	public int bluePrice;
	public int num;
	public string name;
	public int buyid;
    public bool isDaze;
    public string isXian;
}
