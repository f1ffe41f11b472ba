/*
 * Drives the lower-right button bar: music and sound toggles, the exit and replay dialogs, and
 * several platform-gated service buttons. Awake restores the two audio flags on GH_Application
 * from PlayerPrefs, and Start pushes them to GH_AudioControl and the icons. Each toggle flips its
 * flag, saves it as 1 or 0 and reapplies it the same way. OnEnterLevel and OnEnterMainScene switch
 * the open effect's mode and hide or show the objects in mHideList.
 */
using UnityEngine;

public class GH_PanelLowerRight : MonoBehaviour
{
    public static GH_PanelLowerRight _instance = null;

    public GH_PanelLROpenEffect mOpenEffect;

    public GameObject[] mHideList;

    public tk2dSprite mYinYueIcon;
    public tk2dSprite mYinXiaoIcon;
    public tk2dSpriteAnimator mLanZuanAnim;

    void Awake()
    {
        _instance = this;
        // A missing key defaults to 1, so both music and sound start enabled on the first run.
        int yinyueState = PlayerPrefs.GetInt("yinyue", 1);
        int yinxiaoState = PlayerPrefs.GetInt("yinxiao", 1);
        GH_Application.mEnableSound = (yinxiaoState == 1);
        GH_Application.mEnableMusic = (yinyueState == 1);
    }

    void Start()
    {
        UpdateYinYueState();
        UpdateYinXiaoState();
    }

    void OnClickChongZhi()
    {
        Application.OpenURL("http://pay.qq.com/paycenter/index.shtml");
    }

    void OnClikKeFu()
    {
        if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            GameObject GO = null;
            // The panel comes back through GO. Its ID info is filled only when object define 90000
            // is found; otherwise the panel shows without it.
            GH_UIManager.Show("_PanelCustom", ref GO, emUIArea.mid_center);
            GH_ObjDefine define = null;
            if (GH_ObjDefineManager.instance.Get(90000, ref define))
            {
                GO.GetComponent<GH_PanelCustom>().SetIDInfo(GH_Application.mOpenID, define.mDesc);
            }
        }
    }

    void OnClickLanZuan()
    {
        if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
        {
            Net_Post.OnRequestVipInfo(1, 4);
        }
    }

    void OnClickLunTan()
    {
        if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            Application.OpenURL("http://qqgame.gamebbs.qq.com/forum.php?mod=forumdisplay&fid=30978");
        }
    }

    void OnClickChongWan()
    {
        // Always opens the exit panel with type 2, unlike the exit and settings buttons, which
        // pick 0 or 1 by scene.
        GH_GameObject_Ref.instance.mPanelExit.GetComponent<GH_PanelExit>().Show(2);
    }

    void OnClickTuiChu()
    {
        int type = 1;
        // In the scene named "enterMap" the exit panel gets type 0, and in any other scene it gets
        // 1.
        if (Application.loadedLevelName.Equals("enterMap"))
        {
            type = 0;
        }
        GH_GameObject_Ref.instance.mPanelExit.GetComponent<GH_PanelExit>().Show(type);
    }

    void OnClickYinYue()
    {
        GH_Application.mEnableMusic = !GH_Application.mEnableMusic;
        // Stored as 1 or 0 so that Awake can restore it on the next run.
        if (GH_Application.mEnableMusic)
        {
            PlayerPrefs.SetInt("yinyue", 1);
        }
        else
        {
            PlayerPrefs.SetInt("yinyue", 0);
        }

        UpdateYinYueState();
    }

    void UpdateYinYueState()
    {
        GH_AudioControl.instance.EnableMusic(GH_Application.mEnableMusic);

        if (GH_Application.mEnableMusic)
        {
            // The "_1" sprite marks the disabled state.
            mYinYueIcon.SetSprite("lr_yinyue");
        }
        else
        {
            mYinYueIcon.SetSprite("lr_yinyue_1");
        }
    }

    void OnClickYinXiao()
    {
        GH_Application.mEnableSound = !GH_Application.mEnableSound;
        if (GH_Application.mEnableSound)
        {
            PlayerPrefs.SetInt("yinxiao", 1);
        }
        else
        {
            PlayerPrefs.SetInt("yinxiao", 0);
        }

        UpdateYinXiaoState();
    }

    void OnClickSheZhi()
    {
        int type = 1;
        if (Application.loadedLevelName.Equals("enterMap"))
        {
            type = 0;
        }
        GH_GameObject_Ref.instance.mPanelExit.GetComponent<GH_PanelExit>().Show(type);
    }

    void UpdateYinXiaoState()
    {
        GH_AudioControl.instance.EnableSound(GH_Application.mEnableSound);

        if (GH_Application.mEnableSound)
        {
            mYinXiaoIcon.SetSprite("lr_yinxiao");
        }
        else
        {
            mYinXiaoIcon.SetSprite("lr_yinxiao_1");
        }
    }

    public void OnEnterLevel()
    {
        mOpenEffect.OnEnterLevel();
        mOpenEffect.DoHideIM();

        for (int i = 0, iMax = mHideList.Length; i < iMax; i++)
        {
            mHideList[i].gameObject.SetActive(false);
        }
    }

    public void OnEnterMainScene()
    {
        mOpenEffect.OnEnterMainScene();
        mOpenEffect.DoHideIM();

        // On Android the hidden objects stay hidden after returning to the main scene.
        if (Application.platform != RuntimePlatform.Android)
        {
            for (int i = 0, iMax = mHideList.Length; i < iMax; i++)
            {
                mHideList[i].gameObject.SetActive(true);
            }
        }
    }
} // GH_PanelLowerRight
