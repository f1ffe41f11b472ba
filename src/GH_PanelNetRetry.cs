/*
 * Shows a retry message for a failed request and, on click, resends the matching request or logs
 * in again. SetType records the failing message type in GH_Application.mLastEmptyMsg, so a second
 * consecutive failure of the same type is shown as a lost connection. It stores the chosen type in
 * mType for OnClick to act on.
 */
using UnityEngine;

public class GH_PanelNetRetry : MonoBehaviour
{
    public EasyFontTextMesh mTextMesh;

    protected C2GS_PROTOCOL mType;

    void Start()
    {

    }

    void Update()
    {

    }

    public void SetType(int type, string info = "")
    {
        int realType = type;
        // Example: a first level-enter failure is recorded and shown as no server response. If the
        // next call reports level-enter again, realType becomes 101 and the record resets to
        // login, so the cycle starts over. Login and 0 never escalate.
        if (GH_Application.mLastEmptyMsg != C2GS_PROTOCOL.C2GS_player_login
            && GH_Application.mLastEmptyMsg != 0
            && GH_Application.mLastEmptyMsg == (C2GS_PROTOCOL)type
        )
        {
            realType = 101; // 断线了
            GH_Application.mLastEmptyMsg = C2GS_PROTOCOL.C2GS_player_login;
        }
        else
        {
            GH_Application.mLastEmptyMsg = (C2GS_PROTOCOL)type;
        }

        switch (realType)
        {
            case (int)C2GS_PROTOCOL.C2GS_LOGIN:
                mTextMesh.Text = "登陆失败，点击重试 -" + GH_Application.mPlayerID + " -" + realType;
                break;
            case (int)C2GS_PROTOCOL.C2GS_BONUS_INFO_REQ:
                mTextMesh.Text = "服务器未响应，点击重试 -" + GH_Application.mPlayerID + " -" + realType;
                break;
            case (int)C2GS_PROTOCOL.C2GS_LEVEL_ENTER_REQ:
                mTextMesh.Text = "服务器未响应，点击重试 -" + GH_Application.mPlayerID + " -" + realType;
                break;
            case (int)C2GS_PROTOCOL.C2GS_LEVEL_FINISHED_REQ:
                mTextMesh.Text = "服务器未响应，点击重试 -" + GH_Application.mPlayerID + " -" + realType;
                break;
            case 101: // 断线重连
                mTextMesh.Text = "与服务器失去连接，点击重新连接 -" + GH_Application.mPlayerID + " -" + realType;
                break;
            case 0: // 自己的消息
                mTextMesh.Text = info;
                GH_Application.mLastEmptyMsg = C2GS_PROTOCOL.C2GS_player_login;
                break;
            case 9999:
                // info must be an integer string here, because it is also parsed with int.Parse
                // for the error log.
                mTextMesh.Text = "异常代码: [" + info + "] -" + GH_Application.mPlayerID + " -" + realType;
                GH_Application.mLastEmptyMsg = C2GS_PROTOCOL.C2GS_end;
                GH_EventLog.PostErrBoxLog(GH_Application.mPlayerID + "", GH_Application.mOpenID, 0, 4, int.Parse(info));
                break;
        }

        // An unmatched type leaves the text unchanged but is still stored, so for it OnClick only
        // hides the panel.
        mType = (C2GS_PROTOCOL)realType;
    }

    void OnClick()
    {
        switch ((int)mType)
        {
            case (int)C2GS_PROTOCOL.C2GS_LOGIN:// login
                // The device ID is sent as the login flag only when the platform is disabled;
                // otherwise the flag is empty.
                string strFlag = "";
                if (!GH_Application.mEnablePlatform)
                {
                    strFlag = SystemInfo.deviceUniqueIdentifier;
                }

                Net_Post.OnLoginPost(strFlag);
                GH_GameObject_Ref.instance.mMaskLayer.SetActive(true);
                GH_GameObject_Ref.instance.mLoadingInfo.SetActive(true);
                break;
            case (int)C2GS_PROTOCOL.C2GS_BONUS_INFO_REQ:
                GH_LocalPlayer player = GH_LocalPlayer.Instance();
                Net_Post.OnRequestBonusInfo(player.mCurrentLevelID, GH_DropScore.instance.score, 1);
                break;
            case (int)C2GS_PROTOCOL.C2GS_LEVEL_ENTER_REQ: // level_enter
                Net_Post.OnLevelEnter(0, GH_PanelPre.mLevelID);
                break;
            case (int)C2GS_PROTOCOL.C2GS_LEVEL_FINISHED_REQ:
                Net_Post.OnLevelFinished(GH_LocalPlayer.Instance().mCurrentLevelID, GH_DropScore.instance.score, GH_Application.mSynId, GH_AddScoreItem.mLastIndex, 1);
                break;
            case 0:
            // Both a custom message and a lost connection return to the main scene and then log in
            // again from scratch.
            case 101:
                GH_Application.BackToMainScene();

                string sFlag = "";
                if (!GH_Application.mEnablePlatform)
                {
                    sFlag = SystemInfo.deviceUniqueIdentifier;
                }

                Net_Post.OnLoginPost(sFlag);
                GH_GameObject_Ref.instance.mMaskLayer.SetActive(true);
                GH_GameObject_Ref.instance.mLoadingInfo.SetActive(true);
                break;
        }

        // The panel hides after every click, whichever case ran.
        GH_UIManager.Hide("_PanelNetRetry");
    }
} // GH_PanelNetRetry
