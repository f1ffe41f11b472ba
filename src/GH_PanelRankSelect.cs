/*
 * Tab buttons for friend rankings. Each click switches the star and level sprites to mark which
 * tab is selected, then requests the ranking through Net_Post: 1 for stars, 2 for levels. The
 * second argument is false for both.
 */
using UnityEngine;

public class GH_PanelRankSelect : MonoBehaviour {	

	public tk2dSprite mStarSprite = null;
	public tk2dSprite mLevelSprite = null;
	// Use this for initialization
	void Start () {
	}
	

	public void ApplyStarRankInfo()
	{
		Net_Post.OnApplyFriendRank(1, false);
	}

	public void ApplyLevelRankInfo()
	{
		Net_Post.OnApplyFriendRank(2, false);
	}

	public void StarButtonClick()
	{
		int selectId = mStarSprite.GetSpriteIdByName("star_selected");
		int normalId = mLevelSprite.GetSpriteIdByName("gamelevel_normal");

		// Sprites are switched by name. The selected and normal names must exist in the sprite
		// collection.
		mStarSprite.SetSprite("star_selected");
		mLevelSprite.SetSprite("gamelevel_normal");
		ApplyStarRankInfo();
	}

	public void LevelButtonClick()
	{
		int selectId = mStarSprite.GetSpriteIdByName("star_normal");
		int normalId = mLevelSprite.GetSpriteIdByName("gamelevel_selected");

		mStarSprite.SetSprite("star_normal");
		mLevelSprite.SetSprite("gamelevel_selected");
		ApplyLevelRankInfo();
	}
}
