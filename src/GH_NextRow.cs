/*
 * Displays the next row of drops. Awake registers the static instance and subscribes to the drop
 * box's build event. Each update copies the box's per-column info into the matching drop objects,
 * hides empty columns and replays the slide tween from its start.
 */
using UnityEngine;

public class GH_NextRow : MonoBehaviour
{
	public GH_NextDropObject[] mDropObject;

	public static GH_NextRow instance = null;
	void Awake()
	{
		instance = this;
		GH_DropTilesBox.Instance().onBuildNextRow += DoUpdateNextRow;
	}

	public static void DoUpdateNextRow()
	{
		if (instance != null) {
			instance.UpdateNextRow();
		}
	}

	public void Show(bool flag)
	{
		int count = mDropObject.Length;
		for (int i = 0; i < count; i++) {
			mDropObject[i].gameObject.SetActive(flag);
		}
	}
	
	public void UpdateNextRow()
	{
		GH_DropTilesBox box = GH_DropTilesBox.Instance();
		int count = box.mNextBottomInfo.Length;
		GH_NextBottomInfo objInfo = null;
		// mDropObject is indexed by the same column, so it needs at least as many entries as
		// mNextBottomInfo.
		for (int i = 0; i < count; i++) {
			objInfo = box.mNextBottomInfo[i];
			if (objInfo != null) {
				if (mDropObject[i] != null) {
					mDropObject[i].gameObject.SetActive(true);
					mDropObject[i].SetInfo(objInfo.mDropObjectType);
				}
			} else {
				mDropObject[i].gameObject.SetActive(false);
			}
		}

		GH_TweenPosition t = GetComponent<GH_TweenPosition>();
		t.Reset();
		t.Play(true);
		t.enabled = true;
	}
}
