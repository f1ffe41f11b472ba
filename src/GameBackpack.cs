/*
 * Shows the player's owned items in a paged GH_DataGrid. Start wires the close, next and previous
 * buttons and the grid's onTurnPage. Show hides the tip popup, rebuilds mArrItem from
 * mMapItemCount and toggles the empty notice. It then hands the list to the grid, which draws page
 * 1, and activates the panel. onGridTurnPage writes the current and total page to the label.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 关卡中得到的道具机制变更为立刻生效，不在弹出获得道具的界面，在该界面直接展示一部分物品背包内的数据
/// 后又加入了 物品浏览功能
/// </summary>
public class GameBackpack : MonoBehaviour
{
    private ArrayList mArrItem=new ArrayList();
    public tk2dUIItem btn_close;
    public tk2dUIItem btn_next;
    public tk2dUIItem btn_pre;
    public EasyFontTextMesh textMesh;

    public BackPackTips tips;
    public GameObject mEmptyTip;

    public GH_DataGrid dataGrid;

    void Start()
    {
        btn_close.OnClick += new System.Action(this.onButton_Close);
        btn_next.OnClick += new System.Action(this.onButton_Next);
        btn_pre.OnClick += new System.Action(this.onButton_Pre);
        dataGrid.onTurnPage += new GH_DataGrid.TurnPage(this.onGridTurnPage);
    }

    public void Show()
    {
        tips.gameObject.SetActive(false);

        mArrItem.Clear();

        GH_LocalPlayer local = GH_LocalPlayer.Instance();

        Dictionary<int, int> itemCountMap = local.mMapItemCount;

        int totalDropCount=0;
        //确认是否显示 没有道具的道具显示界面
        foreach (KeyValuePair<int, int> kv in itemCountMap)
        {
            // Sums every item count, the excluded type included, to decide whether the empty
            // notice is shown.
            totalDropCount = totalDropCount + kv.Value;
        }

        if (totalDropCount > 0)
        {
            mEmptyTip.SetActive(false);
        }
        else
        {
            mEmptyTip.SetActive(true);
        }
        foreach (int itemID in itemCountMap.Keys)
        {
            if (itemID == (int)EnumItemType.shuangbei) //排除徽章
            {
                continue;
            }
            BackPackItemData data = new BackPackItemData();
            data.SpriteName = GetIconName(itemID);
            data.Count = itemCountMap[itemID];
            data.ItemId = itemID;
            // Zero-count entries are dropped after the data object is built, so the grid only gets
            // held items, in the dictionary's enumeration order.
            if (data.Count == 0)
            {
                continue;
            }
            mArrItem.Add(data);
        }

        dataGrid.DataProvider = mArrItem;
        this.gameObject.SetActive(true);
    }

    private void onButton_Close()
    {
        this.gameObject.SetActive(false);
    }

    private void onButton_Next()
    {
        dataGrid.nextPage();
    }

    private void onButton_Pre()
    {
        dataGrid.prePage();
    }

    private void onGridTurnPage()
    {
        // An empty list gives ceil(0 / n) = 0 pages in whole-page mode, so the label then shows
        // the current page over 1.
        if (dataGrid.TotalPage > 0)
        {
            textMesh.Text = dataGrid.CurrentPage.ToString() + "/" + dataGrid.TotalPage;
        }
        else
        {
            textMesh.Text = dataGrid.CurrentPage.ToString() + "/" + 1;
        }
    }

    private void test()
    {
        ArrayList arr = new ArrayList();
        for (int i = 0; i < 36; i++)
        {
            arr.Add(i);
        }
        dataGrid.DataProvider = arr;
    }

    /// <summary>
    ///  根据物品ID获取图标
    /// </summary>
    /// <param name="itemID"></param>
    /// <returns></returns>
    public string GetIconName(int itemID)
    {
        string itemIcon = string.Empty;

        GH_ObjDefine objDefine = null;

        // An ID with no object definition gives an empty icon name.
        if (!GH_ObjDefineManager.instance.Get(itemID, ref objDefine))
        {
            return string.Empty;
        }
        else
        {
            itemIcon = objDefine.mIcon;
        }
        return itemIcon;
    }
}
