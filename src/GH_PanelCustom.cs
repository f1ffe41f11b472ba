/*
 * Labels the player ID and version lines, and hides its panel when clicked.
 */
using UnityEngine;

public class GH_PanelCustom : MonoBehaviour {

	public tk2dTextMesh mID;
	public tk2dTextMesh mVer;

	public void SetIDInfo(string id, string ver) {
		mID.Text = "玩家ID："+id;
		mVer.Text = "版本号："+ver;
	}

	public void OnClick() {
		GH_UIManager.Hide("_PanelCustom");
	}
}
