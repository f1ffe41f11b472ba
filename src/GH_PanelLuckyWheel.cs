/*
 * Holds the lucky wheel's prize slots and remaining spin count. A click sends the spin request to
 * either the simulated or the real server. Results come back through SetItemInfo, AddItem and
 * SetNum, and GH_Start reads mTimes to decide whether the start button is usable.
 */
using UnityEngine;

public class GH_LuckyWheelItem
{
    public int ItemID;
}

public class GH_LuckyWheel : MonoBehaviour
{
    public GH_Presents[] present;

    public static GH_LuckyWheel mInstance;

    public GH_PointEndEffect mEndEffect;
    public static float mSpeed = 0;

    public GH_Start mStart;

    public int mTimes;

    void Awake()
    {
        mInstance = this;
    }

    void Start()
    {
    }

    public void OnClick()
    {
        if (GH_Application.mEnableServerSimulate)
        {
            Mobile_Post.OnLuckyWheel(2);
        }
        else
        {
            Net_Post.OnLuckyWheel(2);
        }
    }

    public void AddItem(int index)
    {
        // Out-of-range slot indices are ignored rather than throwing.
        if (index < 0 || index >= present.Length)
        {
            return;
        }

        present[index].AddItem();
    }

    public void SetItemInfo(int index, int id, int count)
    {
        if (index < 0 || index >= present.Length)
        {
            return;
        }
        present[index].SetInfo(id, count);
    }

    public void SetNum(int num)
    {
        mTimes = num;
        mStart.UpdateState();
    }

    public void ReduceTimes(int times)
    {
        mTimes -= times;
        // Clamped so the count never goes below zero: 1 minus 3 leaves 0.
        if (mTimes <= 0)
        {
            mTimes = 0;
        }
    }

    public void SetCoinNum(int num)
    {
    }

    void OnClickClose()
    {
        GH_UIManager.Hide("_PanelLuckyWheel");
    }

    void OnSplashEnd()
    {
        mEndEffect.Show();
    }
}
