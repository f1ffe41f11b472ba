/*
 * Opens the game gift panel on click. With networking on, the first time it fills the panel with
 * the local player's friends, skipping the player's own entry. It queues each friend's head icon
 * for loading and requests gift messages.
 */
using UnityEngine;

public class GH_ButtonGiftEnter : MonoBehaviour
{
	void Start () 
    {
	
	}


	void OnClick()
    {
        GameObject obj = null;
        GH_UIManager.Show("_PanelGameGift", ref obj, emUIArea.mid_center);
        if (GH_Application.mEnableNet && null != obj)
        {
            //请求游戏好友赠送信息
            GH_PanelGameGift p = obj.GetComponent<GH_PanelGameGift>();

            // After the first fill, it only resets the friend statuses and returns, skipping the
            // rebuild and the request.
            if (GH_PanelGameGift.isInit)
            {
                p.ClearFriendDataStatus();
                return;
            }
            GH_LocalPlayer player = GH_LocalPlayer.Instance();

            // One less than the map size, matching the loop below, which skips the entry whose
            // nGameID equals the player's id.
            int friendCount = player.mMapFriendInfo.Count - 1;
            p.InitFriendContent(friendCount);
            p.SendCount = friendCount;

            ResourceLoader loader = null;//获取好友头像

            // i counts only the friends actually placed, so the panel slots stay contiguous after
            // the skip.
            int i = 0;
            foreach(FriendInfo item in player.mMapFriendInfo.Values)
            {
                if(item.nGameID == player.GetProperty(emPP.pp_id))
                {
                    continue;
                }

                loader = WWWResourceManager.instance.AddLoadTask(string.Empty + item.nGameID, item.strHeadIconUrl);
                p.SetFriendItem(i, item.nGameID, loader,item.strName);
                ++i;
            }
            WWWResourceManager.instance.DoLoadTask(true);        //加载资源

            p.CalculateFriendScrollContentLength();   //设置

            Net_Post.OnApplyGiftMessage(1);
        }
	}
}
