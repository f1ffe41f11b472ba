/*
 * Loads the goods table and the shop display table from the config path, and reads cells from them
 * by row and column key. Load must run first. Before it runs, the getters return null, while the
 * row counts dereference the tables directly.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class TabRow
{
	public Dictionary<int, string> dictRow = new Dictionary<int, string>();
	const char delimiter = '\t';
	
	public string SerializeToStr()
	{
		string strBuf = "";
		int cnt = 0;
		
		// Values are joined with tabs in the dictionary's enumeration order, without the keys.
		foreach( string strVal in dictRow.Values )
		{
			if (cnt > 0)
				strBuf += delimiter;
			strBuf += strVal;
			cnt++;
		}
		
		return strBuf;
	}
}

public class GameShopReadData
{
    private static TabFile m_showTable;

    private static TabFile m_allTable;

    public static void Load()
    {
        m_allTable = new TabFile();
        m_allTable.Load(GH_URL.ConfigFilePath, "GoodsData");
        m_showTable = new TabFile();
        m_showTable.Load(GH_URL.ConfigFilePath, "ShowShopGoods");
    } 
    
	public static int AllShopCount()
	{
        return m_allTable.NRowLength;
	}

    public static int ShowShopCount()
    {
        return m_showTable.NRowLength;
    }

    public static string GetShowShop(string _rowId, string _colId)
	{
		string output = null;
        if (m_showTable != null)
		{
            int nRowId = m_showTable.GetRowID(_rowId);
            int nColId = m_showTable.GetColID(_colId);
            m_showTable.GetString(nRowId, nColId, "", out output);
		}
		
		return output;
	}

    public static string GetAllShop(string _rowId, string _colId)
    {
        string output = null;
        if (m_allTable != null)
        {
            int nRowId = m_allTable.GetRowID(_rowId);
            int nColId = m_allTable.GetColID(_colId);
            // Goods lookups pass "0" as the default, unlike the display lookups.
            m_allTable.GetString(nRowId, nColId, "0", out output);
        }

        return output;
    }
}
