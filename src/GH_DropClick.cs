/*
 * Starts a drop on each click and reports the level start to Umeng analytics once, on the first
 * click.
 */
using UnityEngine;

public class GH_DropClick : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
    void OnClick()
    {
        GH_GameStageDropDriver drop = GH_GameStageDropDriver.instance;
		drop.DoDrop();
		// mClickTimes is static, so only the first click across all instances reports "level_"
		// plus the level ID.
		if (mClickTimes == 0)
		{
			Umeng.GA.StartLevel("level_" + drop.currentLevel.mLevelID);
		}
		mClickTimes++;


    }
	public static int mClickTimes = 0;
}
