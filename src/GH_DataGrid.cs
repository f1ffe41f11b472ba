/*
 * Shows an ArrayList one page at a time in a grid of pooled item objects. Start runs calculate,
 * which fits the column and row counts to contentSize and spreads the leftover space as gaps.
 * Setting DataProvider counts the pages and draws page 1. nextPage, prePage and RefreshView move
 * currentPage and redraw through updateView, which creates items only when the pool is short,
 * fills them from the data, hides the rest and raises onTurnPage. Item events are relayed through
 * onChildrenEventHandler to onItemEventHandler, and dispose unhooks and destroys the pooled items.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//分页显示的格子列表
public class GH_DataGrid : MonoBehaviour
{
    public delegate void ItemEventHandler(object args);
    public delegate void TurnPage();

    public event TurnPage onTurnPage;
    public event ItemEventHandler onItemEventHandler;

    public Vector2 contentSize;
    public Vector2 itemSize;
    public int horItemCount;
    public int verItemCount;
    public GameObject itemPrefab;
    /// <summary>
    /// When true, a page step moves the visible window by one item instead of by a whole page.
    /// </summary>
    public bool turnPageOneByOne;

    /// <summary>
    /// Leftover width per column; half of it pads each side of an item.
    /// </summary>
    private float horGap;
    private float verGap;
    private int pageItemCount;
    private ArrayList dataProvider;
    private int currentPage;
    private int totalPage;
    private List<GH_GridItem> itemsCache = new List<GH_GridItem>();

    void Start()
    {
        calculate();
    }

    /// <summary>
    /// Shrinks horItemCount and verItemCount when they do not fit, then splits the leftover space
    /// evenly. Example: with contentSize.x 500, itemSize.x 100 and horItemCount 6, totalWidth is
    /// 600, so the grid drops to 5 columns and horGap is 0; with 4 columns, horGap is 100 / 4 = 25.
    /// </summary>
    private void calculate()
    {
        float totalWidth = itemSize.x * horItemCount;
        if (contentSize.x < totalWidth)
        {
            horItemCount = Mathf.FloorToInt(contentSize.x / itemSize.x);
        }
        float horSpace = contentSize.x - itemSize.x * horItemCount;
        horGap = horSpace / horItemCount;

        float totalHeight = itemSize.y * verItemCount;
        if (contentSize.y < totalHeight)
        {
            verItemCount = Mathf.FloorToInt(contentSize.y / itemSize.y);
        }
        float verSpace = contentSize.y - itemSize.y * verItemCount;
        verGap = verSpace / verItemCount;

        pageItemCount = horItemCount * verItemCount;
    }

    public ArrayList DataProvider
    {
        get
        {
            return dataProvider;
        }
        set
        {
            dataProvider = value;
            // pageItemCount is still 0 when data is set before Start has run, so the layout is
            // computed here first.
            if (pageItemCount == 0)
            {
                calculate();
            }
            if (turnPageOneByOne)
            {
                // In one-by-one mode each page starts one item later, so 10 items with 6 per page
                // give 10 - 6 + 1 = 5 pages; in the other mode they give ceil(10 / 6) = 2.
                totalPage = value.Count > pageItemCount ? value.Count - pageItemCount + 1 : 1;
            }
            else
            {
                totalPage = Mathf.CeilToInt((float)value.Count / (float)pageItemCount);
            }
            currentPage = 1;
            updateView();
        }
    }

    public bool nextPageEnable
    {
        get
        {
            return currentPage < totalPage;
        }
    }

    public bool prePageEnable
    {
        get
        {
            return currentPage > 1;
        }
    }

    public int CurrentPage
    {
        get
        {
            return currentPage;
        }
    }

    public int TotalPage
    {
        get
        {
            return totalPage;
        }
    }

    private void updateView()
    {
        if (pageItemCount == 0)
        {
            calculate();
        }

        int startIndex;
        int endIndex;
        if (turnPageOneByOne)
        {
            // Page 3 starts at item 2 in one-by-one mode, and at item 2 * pageItemCount in
            // whole-page mode.
            startIndex = currentPage - 1;
            endIndex = startIndex + pageItemCount - 1;
        }
        else
        {
            startIndex = (currentPage - 1) * pageItemCount;
            endIndex = startIndex + pageItemCount - 1;
        }
        // The end is clamped to the last data index; with empty data, endIndex becomes -1 and the
        // loop draws nothing.
        endIndex = endIndex > dataProvider.Count - 1 ? dataProvider.Count - 1 : endIndex;

        GH_GridItem item;
        int itemIndex = 0;
        for (int i = startIndex; i <= endIndex; i++)
        {
            // Pool slots are created on demand in index order, one per missing slot.
            if (itemIndex > itemsCache.Count - 1)
            {
                addItem(itemIndex);
            }
            item = itemsCache[itemIndex];
            item.gameObject.SetActive(true);
            item.Data = dataProvider[i];
            itemIndex++;
        }

        // Hides pooled items beyond the data on a short last page; slots that were never created
        // are skipped.
        for (; itemIndex < pageItemCount; itemIndex++)
        {
            if (itemIndex < itemsCache.Count)
            {
                itemsCache[itemIndex].gameObject.SetActive(false);
            }
        }

        if (onTurnPage != null)
        {
            onTurnPage();
        }
    }

    private void addItem(int index)
    {
        GameObject itemObject = Instantiate(itemPrefab) as GameObject;
        itemObject.SetActive(true);
        itemObject.transform.parent = transform;
        // The position is fixed at creation, so the slot index, not the data index, decides where
        // an item sits.
        itemObject.transform.localPosition = GetItemPosition(index);

        GH_GridItem gridItem = itemObject.GetComponent<GH_GridItem>();
        gridItem.onItemEventHandler += new GH_GridItem.ItemEventHandler(this.onChildrenEventHandler);
        itemsCache.Add(gridItem);
    }

    public GameObject GetItem(int index)
    {
        if (index > pageItemCount)
        {
            return null;
        }
        GameObject itemObject = null;
        if (index < itemsCache.Count)
        {
            itemObject = itemsCache[index].gameObject;
        }
        return itemObject;
    }

    public Vector3 GetItemPosition(int index)
    {
        // Column is index % horItemCount and row is index / horItemCount. With items 100 wide,
        // horGap 25 and 4 columns, index 5 is column 1, at x = 125 + 12.5 + 50 = 187.5. The y
        // value is negated so that rows go downward.
        float x = index % horItemCount * (itemSize.x + horGap) + horGap / 2f + itemSize.x / 2f;
        float y = (index / horItemCount) * (itemSize.y + verGap) + verGap / 2f + itemSize.y / 2f;
        return new Vector3(x, -y, 0f);
    }

    private void onChildrenEventHandler(object args)
    {
        if (onItemEventHandler != null)
        {
            onItemEventHandler(args);
        }
    }

    /// <summary>
    /// Recounts pages with the formula of the grid's mode, as DataProvider does.
    /// </summary>
    public void RefreshView()
    {
        int newTotalPage = Mathf.CeilToInt((float)dataProvider.Count / (float)pageItemCount);
        if (turnPageOneByOne)
        {
            newTotalPage = dataProvider.Count > pageItemCount ? dataProvider.Count - pageItemCount + 1 : 1;
        }
        // When the view is on the last page the total is changed without an event. Otherwise a
        // changed total raises onTurnPage here, and updateView raises it again.
        if (currentPage == totalPage)
        {
            totalPage = newTotalPage;
        }
        else if (newTotalPage != totalPage)
        {
            totalPage = newTotalPage;
            if (onTurnPage != null)
            {
                onTurnPage();
            }
        }
        // A page past the new last one, after items were removed, moves back to the last page.
        if (currentPage > totalPage)
        {
            currentPage = totalPage > 0 ? totalPage : 1;
        }
        updateView();
    }

    public void nextPage()
    {
        if (currentPage >= totalPage)
        {
            return;
        }
        currentPage++;
        updateView();
    }

    public void prePage()
    {
        if (currentPage <= 1)
        {
            return;
        }
        currentPage--;
        updateView();
    }

    public void dispose()
    {
        // Runs backwards so that RemoveAt does not shift items still to be visited; each handler
        // is removed before its item is destroyed.
        for (int i = itemsCache.Count - 1; i >= 0; i--)
        {
            itemsCache[i].onItemEventHandler -= new GH_GridItem.ItemEventHandler(this.onChildrenEventHandler);
            itemsCache[i].dispose();
            Destroy(itemsCache[i].gameObject);
            itemsCache.RemoveAt(i);
        }
    }
}
