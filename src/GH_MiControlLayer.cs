// The game's remote-control layer: the areas of one screen or panel, one of them active.
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Moving to another area deactivates the old one and activates the new one; areas with no enabled
/// item (GH_MiControlArea.IsEmptyArea) are skipped, and the search wraps round; with no other
/// area to go to, the active one stays as it is.
/// </summary>
public class GH_MiControlLayer : MonoBehaviour
{
	public List<GH_MiControlArea> mListAreas = new List<GH_MiControlArea>();
	public GH_MiControlArea mActiveArea = null;
	protected int mAreaIndex = -1;

	public void PreArea()
	{
		int count = mListAreas.Count;
		// With no area active yet the search starts from the last one.
		int start = mAreaIndex;
		if (start < 0)
		{
			start = count;
		}
		for (int n = 1; n <= count; n++)
		{
			int i = (start - n + count) % count;
			if (i != mAreaIndex && !mListAreas[i].IsEmptyArea())
			{
				SetActiveArea(i);
				return;
			}
		}
	}

	public void NextArea()
	{
		int count = mListAreas.Count;
		for (int n = 1; n <= count; n++)
		{
			int i = (mAreaIndex + n) % count;
			if (i != mAreaIndex && !mListAreas[i].IsEmptyArea())
			{
				SetActiveArea(i);
				return;
			}
		}
	}

	protected void SetActiveArea(int index)
	{
		if (mActiveArea != null)
		{
			mActiveArea.OnDeactive();
		}
		mAreaIndex = index;
		mActiveArea = mListAreas[index];
		mActiveArea.OnActive();
	}
}
