/*
 * Handles a click on one choice of the drop-object select panel: when the last skill was 8004 or
 * 8005, the shared static mType picks which item is used and reported, and drop movement resumes.
 * The panel is hidden in every case.
 */
using UnityEngine;

public class GH_DropObjectClick : MonoBehaviour {

	public string mObjectType = "";
	public static string mLastObjectType = "";
	public static int mType = 0;
	public static GH_DropTile mTile = null;
	public GameObject mPanel;

	void Awake () {
	}

	void OnClick() {
		if (GH_DropSkillClick.mLastSkillID == 8004 || GH_DropSkillClick.mLastSkillID == 8005){
			mLastObjectType = mObjectType;

			switch (mType) {
				case 0:					
					Net_Post.OnItemUse(8004);
					GH_DropSkillClick.FireSkillItem(8004, true);
					GH_GameStageDropDriver.instance.LuanchAnimation(GH_GameStageDropDriver.instance.mNextDrop.transform.position + new Vector3(0, 32, 0), "turn_skill", -10);
					break;
				
				case 1:
					// Type 1 uses the item only when a target tile holding a drop object has been
					// set.
					if (null != mTile && null != mTile.dropObject) {
						Net_Post.OnItemUse(8005);
						GH_DropSkillClick.FireSkillItem(8005, true);
						GH_DropTilesBox.Instance().HideTileLight();
					}
					break;
			}
		
			GH_GameStageDropDriver.mEnableMoveDrop = true;
		}
		
		mPanel.SetActive(false);
		GH_NewbieGuide.instance.OnHideEvent(GH_NG_Event.emNG_Hide_Event.ONCLICK_SELECTPANEL);
	}
}
