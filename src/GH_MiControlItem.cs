// The game's remote-control item: a focusable button in a GH_MiControlArea.
using UnityEngine;

/// <summary>
/// Focus puts the manager's cursor on the item; mEnableFlag false makes the area skip it. On
/// confirm the area calls OnMiClick and then sends the click message of the item's tk2dUIItem.
/// </summary>
public class GH_MiControlItem : MonoBehaviour
{
	public bool mEnableFlag = true;

	public void OnMiFocus()
	{
		GameObject cursor = GH_MiControlManager._instance.mCursor;
		cursor.transform.position = transform.position;
		cursor.SetActive(true);
	}

	public void OnMiDefocus()
	{
		GH_MiControlManager._instance.mCursor.SetActive(false);
	}

	/// <summary>
	/// The click itself is the tk2dUIItem message that the area sends right after this.
	/// </summary>
	public void OnMiClick()
	{
	}
}
