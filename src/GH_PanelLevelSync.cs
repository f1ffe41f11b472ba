/*
 * Asks the player whether to replace local level progress with a newer server copy. SetInfo must
 * run first to store the level id. Confirming copies the temporary records into the local player
 * and pushes the max level to the server player, the map, the cloud layer and the entry panel. It
 * then clears pending locks, notifies the server and hides the panel. Cancel only hides it.
 */
using UnityEngine;

//类说明：需要同步关卡提示面板
public class GH_PanelLevelSync : MonoBehaviour
{
	public tk2dTextMesh mText;			//服务器记录的通过关卡信息	
	protected int mLevelID; 			//服务器记录的通过关卡ID
	
	void Start ()
	{			
				
	}
	
	void Update ()
	{
	}
	
	//显示恢复提示
	public void SetInfo (int levelId)
	{
		mText.Text = "云端发现较新关卡进度(" + levelId  + "关)，确定同步至本机？";
		mLevelID = levelId;
	}
	
	//确认同步，恢复服务器端信息
	void OnClickConfirm ()
	{
        GH_LocalPlayer playerInfo = GH_LocalPlayer.Instance();
	    playerInfo.mLocalLevel = playerInfo.mLocalLevelTemp;
		playerInfo.mMaxLevelID = playerInfo.mMaxLevelIDTemp;		
		GH_ServerPlayer.Instance().currentLevelId = playerInfo.mMaxLevelID;
	    GH_ServerPlayer.Instance().currentNewbieLevel = playerInfo.mMaxLevelID;
	    GH_Application.mCurrentNewbieLevel = playerInfo.mMaxLevelID;
		//显示关卡图MapYun
	    GH_DragMap.instance.mTweener.transform.gameObject.SetActive(true);
		//设置大地图关卡入口可进入
	    GH_DragMap.instance.SetToLevel(playerInfo.mMaxLevelID);
	    GH_DragMap.instance.EnableLevelEnter(playerInfo.mMaxLevelID, true);
        GH_MapYun.instance.OnEnterScene(playerInfo.mMaxLevelID);
	    GH_LocalLevelData level = null;
		//设置地图上所有类都的关卡信息
	    for (int i = 1; i <= playerInfo.mMaxLevelID; i++)
	    {
	        if (playerInfo.mLocalLevel.GetLocalLevelData(i, ref level))
	        {
	            GH_ServerPlayer.Instance().SetLevelMaxScore(i, level.mScore);
	            GH_ServerPlayer.Instance().SetLevelStar(i, level.mStarCount);
	            GH_ServerPlayer.Instance().currentZasuoCount = 0;
				GH_ServerPlayer.Instance().lastZasuoTime = 0;
	            GH_DragMap.instance.SetStarCount(i, level.mStarCount);
	        }
	    }
		
		//设置显示总共星星数
		playerInfo.SetProperty (emPP.pp_totalstar,GH_ServerPlayer.Instance().totalStar);
		//更新选关界面总共关卡星星数显示
	    GH_GamePanelEnter.Instance().UpdateText();
		
		//================上锁解锁===============		
		//解锁和更新关卡解锁信息
		for (int i = 0, cnt = playerInfo.mLockInfo.Count; i < cnt; i++)
        {
            GH_DragMap.instance.SetLock(playerInfo.mLockInfo[i], false);
        }
        // Cleared after unlocking, so the same entries are not applied again.
        playerInfo.mLockInfo.Clear();
		
		//==============Tips设置=======================
		GH_GameObject_Ref.instance.mArrow1.SetLevel (mLevelID);		
		
		//==============发送协议设置===================
		Net_Post.OnApplyLevelLockInfo ((int)emLevelInfoMsgType.mt_homeagain, 0);			
		GH_UIManager.Hide("_PanelLevelSync");
    }	
	
	//点击取消同步
	void OnClickCancel ()
	{
		GH_UIManager.Hide("_PanelLevelSync");
	}
}
