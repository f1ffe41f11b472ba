/*
 * Comparison panel showing a count written to two labels, the player's score and rank, and a
 * friend's score and rank. It can switch between two sub panels. Clicking it hides the panel and
 * resets the shared rank-change state on GH_LocalPlayer to -1, 0 and 0.
 */
using UnityEngine;

public class GH_ShowOff : MonoBehaviour {

	public static GH_ShowOff mInstance = null;
	public EasyFontTextMesh daysInBeyond;
	public EasyFontTextMesh daysInPrizePanel;
	public EasyFontTextMesh myScoresInBeyond;
	public EasyFontTextMesh myScoresInPrizePanel;
	public EasyFontTextMesh friendScores;
	public EasyFontTextMesh myRank;
	public EasyFontTextMesh friendRank;
	public GameObject[] subPanel;
	void Awake()
	{
		mInstance = this;
	}
	// Use this for initialization
	void Start () {
	}
	
	
	public void OnClick()
	{
		this.gameObject.SetActive(false);
		GH_LocalPlayer.mRankIsChange = -1;
		GH_LocalPlayer.mTempSelfRank = 0;
		GH_LocalPlayer.mTempSelfScore = 0;
	}
	
	public void SetSubPanel(int index)
	{
		// Only indices 0 and 1 do anything. Each shows its own sub panel and hides the other, so
		// subPanel needs at least two entries.
		if(index == 0)
		{
			subPanel[index].SetActive(true);
			subPanel[index+1].SetActive(false);
		}
		else if(index == 1)
		{
			subPanel[index].SetActive(true);
			subPanel[index-1].SetActive(false);
		}
	}
	
	public void SetLevels(int num){
		daysInBeyond.Text = ""+num;
		daysInPrizePanel.Text = ""+num;
	}
	public void SetMyInfo(int num, int rank){
		myScoresInBeyond.Text = ""+num;
		myScoresInPrizePanel.Text = ""+num;
		myRank.Text = ""+rank;
	}
	public void SetFriendInfo(int num, int rank){
		friendScores.Text = ""+num;
		friendRank.Text = ""+rank;
	}
	
	public void ShowPhotos(float photo1, float photo2)
	{
	}
	
}
