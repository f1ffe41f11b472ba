/*
 * Sizes a sliced sprite from the local player's highest level ID; Awake registers the component as
 * the static instance.
 */
using UnityEngine;

public class GH_MapYun : MonoBehaviour
{
	public tk2dSlicedSprite mSprite;
	protected float mCurrentYunLen;
	protected bool mEnableUpdate;

	public static GH_MapYun instance = null;
	private void Awake()
	{
		instance = this;
	}

	public void OnEnterScene(int minLock)
	{
		int LevelID = GH_LocalPlayer.Instance().maxLevelID;
		float extraWidth = 1500;
		
		// The width falls in steps as the level rises. For example, a maxLevelID of 50 takes the >
		// 46 branch, giving 3000 + 1500 = 4500 by 800.
		if (LevelID > 87) {
			mSprite.dimensions = new Vector2(1500 + extraWidth, 800);
		} else if (LevelID > 71) {
			mSprite.dimensions = new Vector2(2000 + extraWidth, 800);
		} else if (LevelID > 46) {
			mSprite.dimensions = new Vector2(3000 + extraWidth, 800);
		} else if (LevelID > 34) {
			mSprite.dimensions = new Vector2(4500 + extraWidth, 800);
		} else  {
			mSprite.dimensions = new Vector2(5200 + extraWidth, 800);
		} 
	}
	
	public void OnUnlock()
	{
	}

	// Update is called once per frame
	void Update()
	{
		if (!mEnableUpdate) {
			return;
		}
	}
}
