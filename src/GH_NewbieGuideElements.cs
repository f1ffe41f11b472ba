using UnityEngine;
/// <summary>
/// One tutorial step. It opens after mEventCountDown + 1 matching mEvent events and closes on
/// mHideEvent or a click on mUIItem.
/// </summary>
public class GH_NewbieGuideElements : MonoBehaviour
{

    public emDropObjecType mFirstDrop = emDropObjecType.dot_default;
    public int mLevelID;
    public bool mForceDropPos;
    public float mDropPosX;
    public int mEventCountDown;
    public GH_NG_Event.emNG_Event mEvent = GH_NG_Event.emNG_Event.DEFAULT;
    public GH_NG_Event.emNG_Hide_Event mHideEvent = GH_NG_Event.emNG_Hide_Event.DEFAULT;
    public float mTriggerDelay;
    public tk2dUIItem mUIItem;
    public GameObject mCollider;

    public GH_NewbieGuideElements mNext;
    protected int mEventValue;

    public GameObject[] mMaskLeftRight;

    void Start()
    {
        if (mUIItem != null)
        {
            mUIItem.OnClick += OnTrigger;
        }
    }

	public void  OnEvent(GH_NG_Event.emNG_Event ngEvent)
	{
		if (ngEvent == mEvent)
		{
			// With a countdown of 0, the first matching event shows the step. With a countdown of
			// 2, it takes the third.
			mEventValue--;
			if (mEventValue < 0)
			{
                GH_NewbieGuide.instance.Show(true);
                Show(true);
				// Clamped at 0 so that later matching events show the step again at once.
				mEventValue = 0;
			}
		}
        
	}

	public void  OnHideEvent(GH_NG_Event.emNG_Hide_Event hideEvent)
    {
        if (hideEvent == mHideEvent)
        {
            if(mTriggerDelay > 0)
            {
                // OnTrigger is invoked by name, so renaming it would silently stop delayed steps.
                Invoke("OnTrigger",mTriggerDelay);
            }
            else
            {
                OnTrigger();
            }
        }
    }

    public void Show(bool flag)
    {
        gameObject.SetActive(flag);
        if (!flag)
        {
            // Drop movement is given back unless the step now active forces the drop position. By
            // this point the guide has already moved to the next step, or has none after Hide.
            if (GH_NewbieGuide.instance.mActive == null || !GH_NewbieGuide.instance.mActive.mForceDropPos)
            {
                GH_GameStageDropDriver.mEnableMoveDrop = true;  
            }
        }
        else
        {
            if (GH_NewbieGuide.instance.mActive != null)
            {                
                if (GH_NewbieGuide.instance.mActive.mForceDropPos)
                {
                    GH_GameStageDropDriver.mEnableMoveDrop = false;
					GH_GameStageDropDriver.instance.SetDropPosX ( GH_NewbieGuide.instance.mActive.mDropPosX);
                }      
            }
            if (GH_DropLevelLimit.instance.timeLevel)
            {
                // Timed levels have their clock paused while a step is shown. Nothing here turns
                // it back on: the player's next drop does (GH_GameStageDropDriver.DoDrop).
                GH_DropLevelLimit.instance.enableTime = false;
            }
        }

        // Every entry in mMaskLeftRight must be non-null, or this throws.
        for (int i = 0, imax = mMaskLeftRight.Length; i < imax; i++)
        {
            mMaskLeftRight[i].SetActive(flag);
        }
    }


    public void OnTrigger()
    {
        GH_NewbieGuide.instance.Show(false);
        Show(false);
    }

    public void OnActive() 
    {
        mEventValue = mEventCountDown;
    }
}
