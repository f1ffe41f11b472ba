/*
 * Fills an unlock panel with three requirements, Zasuo, XingXing and JinDou, each shown as a
 * current/required label and a progress bar. Show must run first, since it stores the required
 * counts that the Set methods divide by; the XingXing and JinDou current values come from
 * GH_LocalPlayer, while the Zasuo count and its cooldown are passed in. GH_UnlockLevelCountDown
 * calls back through the static _instance when the cooldown ends, and the button handlers send
 * unlock requests through Net_Post. While the XingXing target is unmet, up to three level entries
 * are offered.
 */
using UnityEngine;
using System.Collections.Generic;

public class GH_PanelUnlockLevel : MonoBehaviour {

    public static int mLevelID;

    // zasuo 
    public tk2dTextMesh mZaSuoRequireNum;
    public tk2dTextMesh mXingXingRequireNum;
    public tk2dTextMesh mJinDouRequireNum;

    public tk2dTextMesh mJinDouProNum;
    public tk2dTextMesh mZaSuoProNum;
    public tk2dTextMesh mXingXingProNum;

    public tk2dUIProgressBar mZaSuoPro;
    public tk2dUIProgressBar mXingXingPro;
    public tk2dUIProgressBar mJinDouPro;

    public GH_ButtonState mBtnZaSuo;
    public GameObject mBtnBaoliJieSuo;

    public GameObject mXingXingNormal;
    public GameObject mXingXingFinshed;

    public GH_UnlockLevelCountDown mCountDown;

    public GH_LevelItemDefine mLevelEnter1;
    public GH_LevelItemDefine mLevelEnter2;
    public GH_LevelItemDefine mLevelEnter3;

    protected int mZasuoRequireCount = 0;
    protected int mCurrentZasuoCount = 0;
    protected int mStarRequireCount = 0;
    protected int mJinDouRequireCount = 0;

    protected int[] mTempLevelID = new int[3];
    protected int[] mTempLevelStarCount = new int[3];

    static public GH_PanelUnlockLevel _instance = null;
    void Awake()
    {
        _instance = this;
    }

	void Start () {

	}

	// Update is called once per frame
	void Update () 
	{
	
	}
    
    public void Show(int zasuoRequire, int xingxingRequire, int jindouRequire, int currentZasuo, int currentZasuoCD)
    {
        mZasuoRequireCount = zasuoRequire;

        // The required numbers go into fixed label text; the counts are also kept in fields for
        // the progress updates below.
        mZaSuoRequireNum.Text = "用力砸 " + zasuoRequire.ToString() + " 次";
        mXingXingRequireNum.Text = "获得 " + xingxingRequire.ToString() + " 星星";
        mJinDouRequireNum.Text = "花费 " + jindouRequire.ToString() + " 金豆";
        mJinDouRequireCount = jindouRequire;

        // Runs after mJinDouRequireCount is set because it divides by it.
        SetJinDouCurrentCount();

        // Must be set before SetStarCount, which divides by it.
        mStarRequireCount = xingxingRequire;

        SetZasuoPro(currentZasuo);
        SetZasuoCountDown(currentZasuoCD);

        SetStarCount();
    }

    /// <summary>
    /// The first argument is lho_opLifeUnlock on every button. The second is li_unlockOp for taps
    /// (both tap buttons), li_platformUnlock for stars and li_jinDouUnlock for coins.
    /// </summary>
    void OnZaSuo()
    {
        Net_Post.OnApplyLevelLockInfo((int)emLockLevelOp.lho_opLifeUnlock, (int)emLockLevelInfo.li_unlockOp);
    }

    void OnJieSuoBaoli()
    {
        Net_Post.OnApplyLevelLockInfo((int)emLockLevelOp.lho_opLifeUnlock, (int)emLockLevelInfo.li_unlockOp);
    }

    void OnJieSuoXingXing()
    {
        Net_Post.OnApplyLevelLockInfo((int)emLockLevelOp.lho_opLifeUnlock, (int)emLockLevelInfo.li_platformUnlock);
    }
    
    void OnJieSuoJinDou()
    {
        Net_Post.OnApplyLevelLockInfo((int)emLockLevelOp.lho_opLifeUnlock, (int)emLockLevelInfo.li_jinDouUnlock);
    }

    void OnClickClose()
    {
        GH_UIManager.Hide("_PanelUnlockLevel");
    }

    // zasuo 
    public void SetZasuoPro(int count)
    {
        mCurrentZasuoCount = count;
        mZaSuoProNum.Text = mCurrentZasuoCount.ToString() + "/" + mZasuoRequireCount.ToString();
        // Float division: 3 of 10 gives a bar value of 0.3.
        mZaSuoPro.Value = (float)mCurrentZasuoCount / (float)mZasuoRequireCount;

        // Only an exact match swaps the Zasuo button for mBtnBaoliJieSuo, and nothing in this
        // class swaps them back.
        if (mCurrentZasuoCount == mZasuoRequireCount)
        {
            mBtnZaSuo.gameObject.SetActive(false);
            mBtnBaoliJieSuo.SetActive(true);
        }
    }

    public bool IsZasuoUnlockable()
    {
        // Unlike the exact check in SetZasuoPro, any count at or above the requirement counts
        // here.
        return mCurrentZasuoCount >= mZasuoRequireCount;
    }

    public void SetZasuoCountDown(int sec)
    {
        // Zero or less hides the timer and enables the Zasuo button; GH_UnlockLevelCountDown calls
        // this with 0 when its countdown ends.
        if(sec <= 0)
        {
            mCountDown.Hide();
            mBtnZaSuo.SetEnable(true);
        }
        else
        {
            mCountDown.Show(sec);
            mBtnZaSuo.SetEnable(false);
        }
    }

    public void SetJinDouCurrentCount()
    {
        int count = GH_LocalPlayer.Instance().GetProperty(emPP.pp_daibi);
        mJinDouProNum.Text = count.ToString() + "/" + mJinDouRequireCount.ToString();
        mJinDouPro.Value = (float)count / (float)mJinDouRequireCount;
    }

    // xingxing 
    public void SetStarCount()
    {
        int count = GH_LocalPlayer.Instance().GetProperty(emPP.pp_totalstar);
        mXingXingProNum.Text = count.ToString() + "/" + mStarRequireCount.ToString();
        mXingXingPro.Value = (float)count / (float)mStarRequireCount;

        // A met target shows the finished marker; otherwise UpdateLevelEnter picks levels to
        // offer.
        if (count >= mStarRequireCount)
        {
            mXingXingFinshed.SetActive(true);
            mXingXingNormal.SetActive(false);
        }
        else
        {
            mXingXingFinshed.SetActive(false);
            mXingXingNormal.SetActive(true);
            UpdateLevelEnter();
        }
    }

    public void UpdateLevelEnter()
    {
        // Defaults are levels 1, 2 and 3 at 3 stars; any slot the loop does not overwrite keeps 3
        // stars and is hidden at the end.
        mTempLevelID[0] = 1;
        mTempLevelID[1] = 2;
        mTempLevelID[2] = 3;

        mTempLevelStarCount[0] = 3;
        mTempLevelStarCount[1] = 3;
        mTempLevelStarCount[2] = 3;

        Dictionary<int, GH_LocalLevelData> mapLevel = GH_LocalPlayer.Instance().mLocalLevel.mMapLocalLevel;

        GH_LocalLevelData data = null;
        int index = 0;

        // Takes up to three levels below maxLevelID with fewer than 3 stars, in the dictionary's
        // enumeration order, which Dictionary does not define as order by ID.
        foreach(KeyValuePair<int, GH_LocalLevelData> it in mapLevel)
        {
            data = it.Value;
            
            if(data.mID < GH_LocalPlayer.Instance().maxLevelID && data.starCount < 3)
            {
                mTempLevelID[index] = data.mID;
                mTempLevelStarCount[index] = data.starCount;
                ++index;
                if(index >= 3)
                {
                    break;
                }
            }            
        }

        mLevelEnter1.mId = mTempLevelID[0];
        mLevelEnter1.SetItemStar(mTempLevelStarCount[0]);
        mLevelEnter1.SetItemText("" + mTempLevelID[0]);

        mLevelEnter2.mId = mTempLevelID[1];
        mLevelEnter2.SetItemStar(mTempLevelStarCount[1]);
        mLevelEnter2.SetItemText("" + mTempLevelID[1]);

        mLevelEnter3.mId = mTempLevelID[2];
        mLevelEnter3.SetItemStar(mTempLevelStarCount[2]);
        mLevelEnter3.SetItemText("" + mTempLevelID[2]);

        int maxEnd = GH_LocalPlayer.Instance().maxLevelID;

        // With maxLevelID of 3 or less, entry 1 shows only above 1 and entry 2 only above 2, while
        // entry 3 stays hidden.
        if (maxEnd <= 3)
        {
            mLevelEnter1.gameObject.SetActive(maxEnd > 1);
            mLevelEnter2.gameObject.SetActive(maxEnd > 2);
            mLevelEnter3.gameObject.SetActive(false);
        }
        else
        {
            mLevelEnter1.gameObject.SetActive(true);
            mLevelEnter2.gameObject.SetActive(true);
            mLevelEnter3.gameObject.SetActive(true);
        }

        // Only a slot left at its 3-star default can match, since found levels have fewer stars;
        // with one qualifying level just entry 1 can remain visible.
        if(mTempLevelStarCount[0] == 3)
        {
            mLevelEnter1.gameObject.SetActive(false);
        }

        if (mTempLevelStarCount[1] == 3)
        {
            mLevelEnter2.gameObject.SetActive(false);
        }

        if (mTempLevelStarCount[2] == 3)
        {
            mLevelEnter3.gameObject.SetActive(false);
        }
    }
}
