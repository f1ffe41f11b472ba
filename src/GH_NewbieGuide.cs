/*
 * Drives the newbie guide as a singleton set in Awake. ActiveLevelElements picks the first element
 * whose mLevelID matches, and events are forwarded to the current step, mActive. Show(true) raises
 * the backdrop and a blocking collider, either the step's own or the default one. Show(false)
 * moves mActive to mNext, activating it and sending NEXT_STEP; at the end of the chain it records
 * the level as finished and reports it through Net_Post. Hide closes the step without advancing.
 */
using UnityEngine;
public class GH_NewbieGuide : MonoBehaviour
{
    public static GH_NewbieGuide instance = null;
    public GameObject mBG;
    public GameObject mDefaultCollider;
    public GH_NewbieGuideElements[] mElementsLevelFirst;
    [HideInInspector]
    public GH_NewbieGuideElements mActive;

    void Awake()
    {
        instance = this;
    }

    public void OnEnvent(GH_NG_Event.emNG_Event ngEvent)
    {
        if (mActive != null)
        {
            mActive.OnEvent(ngEvent);
        }
    }

    public void OnHideEvent(GH_NG_Event.emNG_Hide_Event hideEvent)
    {
        if (mActive != null)
        {
            mActive.OnHideEvent(hideEvent);
        }
    }

    public bool ActiveLevelElements(int levelID)
    {
        mActive = null;
        // mActive is reset first, so a level with no matching element leaves the guide idle and
        // returns false.
        for (int i = 0, imax = mElementsLevelFirst.Length; i < imax; i++ )
        {
            if (mElementsLevelFirst[i] != null &&mElementsLevelFirst[i].mLevelID == levelID)
            {
                mActive = mElementsLevelFirst[i];
                mActive.OnActive();
                return true;
            }
        }
        return false;
        
    }
    
    public void Hide()
    {
        mBG.SetActive(false);
        if ( mActive != null )
        {
            // Cleared first, so the step's Show(false) sees no forced drop position and gives the
            // drop movement back.
            GH_NewbieGuideElements active = mActive;
            mActive = null;
            active.Show(false);
        }
    }

    public void Show(bool flag) 
    {
        mBG.SetActive(flag);
        if ( flag && mActive != null )
        {
            if ( mActive.mCollider != null )
            {
                mActive.mCollider.SetActive(true);
                mDefaultCollider.SetActive(false);
            }
            else
            {
                mDefaultCollider.SetActive(true);
            }
        }
        if (!flag && mActive != null)
        {
            if (mActive.mCollider != null)
            {
                mActive.mCollider.SetActive(false);
            }
            // Moving mActive forward here is why the element's own Show(false) later sees the next
            // step, not the one being closed.
            mActive = mActive.mNext;

            if ( mActive == null )
            {
               
                // The finished level recorded is the current stage's ID, which IsFinshed later
                // compares with >=.
                GH_Application.mCurrentNewbieLevel = GH_GameStageDropDriver.instance.currentLevel.mLevelID;
                Net_Post.OnNewbieFinished(GH_Application.mCurrentNewbieLevel);
            }
            else
            {
                mActive.OnActive();
                OnNext();
            }
        }
    }

    public void OnNext() 
    {
       OnEnvent(GH_NG_Event.emNG_Event.NEXT_STEP);
    }


    public bool IsFinshed(int levelID)
    {
        // Progress is one number, so after level 3 is recorded, every ID up to 3 counts as done.
        return GH_Application.mCurrentNewbieLevel >= levelID;
    }

}
