/*
 * Result panel that shows current and total scores for two categories, a grand total, and a row of
 * five stars. Callers fill it through the write-only properties. Confirming returns to the main
 * scene and hides the panel.
 */
using UnityEngine;

public class GH_PanelResult : MonoBehaviour {
	
	public tk2dTextMesh mBeiCaiCurrentScore = null;
	public tk2dTextMesh mPengRenCurrentScore = null;
	
	public tk2dTextMesh mBeiCaiTotalScore = null;
	public tk2dTextMesh mPengRenTotalScore = null;
	
	public tk2dTextMesh mTotalScore = null;
	
	public tk2dSprite[] mStar;
	// Use this for initialization
	void Start () {
	}
	

	
	private void OnClickResultConfirm()
	{
		GH_Application.BackToMainScene();
		this.gameObject.SetActive(false);
	}	
	
	public int starCount
	{
		set
		{
			// Values outside 0 to 5 are ignored and leave the stars unchanged. For example, 3
			// makes the first three stars white and the last two half-transparent black. mStar
			// must hold at least five sprites.
			if(value < 0 || value > 5) return;
			
			for(int i = 0; i < 5; i++)
			{
				if(i < value)
				{
					mStar[i].color = Color.white;
				}
				else
				{
					mStar[i].color = new Color(0, 0, 0, 0.5f);
				}
			}
		}
	}
	
	public string beiCaiCurrentScore
	{
		set
		{
			mBeiCaiCurrentScore.text = value;
		}
	}
	
	public string pengRenCurrentScore
	{
		set
		{
			mPengRenCurrentScore.text = value;
		}
	}
	
	public string beiCaiTotalScore
	{
		set
		{
			mBeiCaiTotalScore.text = value;
		}
	}
	
	public string pengRenTotalScore
	{
		set
		{
			mPengRenTotalScore.text = value;
		}
	}
	
	public string totalScore
	{
		set
		{
			mTotalScore.text = value;
		}
	}
}
