// A TAB-separated table read through GH_Application.LoadTXTFile; cells by row key and column name.
using System;
using System.Collections.Generic;

/// <summary>
/// The file has the four header lines of the other tables, of which the first holds the column
/// names and the other three are skipped. Row 0 is the names row, and the data lines are rows 1
/// and up, each keyed by its first cell. Empty lines are skipped.
/// </summary>
public class TabFile
{
	protected string[] mColNames = new string[0];
	protected List<string[]> mRows = new List<string[]>();

	/// <summary>
	/// Returns false when the file is missing or empty; the table is then empty.
	/// </summary>
	public bool Load(string path, string fileName)
	{
		mColNames = new string[0];
		mRows.Clear();
		string content = GH_Application.LoadTXTFile(path, fileName);
		string[] lines = content.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
		if (lines.Length == 0)
		{
			return false;
		}
		mColNames = lines[0].Split('\t');
		for (int i = 4; i < lines.Length; i++)
		{
			mRows.Add(lines[i].Split('\t'));
		}
		return true;
	}

	/// <summary>
	/// The names row counts, so the data rows are 1 to NRowLength - 1.
	/// </summary>
	public int NRowLength
	{
		get { return mRows.Count + 1; }
	}

	/// <summary>
	/// The first data row whose first cell is key, or -1.
	/// </summary>
	public int GetRowID(string key)
	{
		for (int i = 0; i < mRows.Count; i++)
		{
			if (mRows[i][0] == key)
			{
				return i + 1;
			}
		}
		return -1;
	}

	/// <summary>
	/// The first column with that name, or -1.
	/// </summary>
	public int GetColID(string name)
	{
		return Array.IndexOf(mColNames, name);
	}

	/// <summary>
	/// A cell outside the data rows or past the end of its line gives defaultValue and false.
	/// </summary>
	public bool GetString(int row, int col, string defaultValue, out string value)
	{
		if (row < 1 || row > mRows.Count || col < 0 || col >= mRows[row - 1].Length)
		{
			value = defaultValue;
			return false;
		}
		value = mRows[row - 1][col];
		return true;
	}
}
