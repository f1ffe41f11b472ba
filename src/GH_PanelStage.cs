/*
 * Shows stage progress with two marker sprites and a title. Stage 0 lights the first marker only
 * and stage 1 lights both. Other indices leave the sprites as they are, and the title is skipped
 * when no text mesh is set.
 */
using UnityEngine;

public class GH_PanelStage : MonoBehaviour {
	public tk2dSprite mSprS1;
	public tk2dSprite mSprS2;
	public tk2dTextMesh mText;
	public static GH_PanelStage instance = null;
	// Use this for initialization
	void Awake () {
		instance = this;
	}

	public void SetStage( int index )
	{
		switch(index)
		{
		case 0:
			mSprS1.SetSprite("stage_state_fg1");
			mSprS2.SetSprite("stage_state_fg0");
			break;
		case 1:
			mSprS1.SetSprite("stage_state_fg1");
			mSprS2.SetSprite("stage_state_fg1");
			break;
		default:
			
			break;
		}
	}
	
	
	public string title
	{
		set
		{
			if(mText != null)
			{
				mText.text = value;
			}
		}
	}
}
