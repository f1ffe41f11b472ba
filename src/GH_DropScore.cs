/*
 * Tracks the level score and turns it into a one-to-three star display. Score changes are pushed
 * into the GH_AutoCloseNumber, whose onChanged callback (wired in Awake) calls UpdateStar to
 * repaint the star sprites against the current level's thresholds. A burst animation and a sound
 * come from a shared allocator, and only when the star tier changes. UpdateStarPosition must run
 * once a level is current: it copies that level's three thresholds into the number widget and
 * zeroes its display.
 */
using UnityEngine;

public class GH_DropScore : MonoBehaviour
{
    public static GH_DropScore instance = null;
    public GH_AutoCloseNumber mAutoScore;
    public GameObject[] mStarRoot;
    public tk2dSprite[] mStar1;
    public tk2dSprite[] mStar2;
    public tk2dSprite[] mStar3;

    /// <summary>
    /// Created in Awake. score, AddScore and SetScore all read or write its _value, so Awake must
    /// run before any of them.
    /// </summary>
    protected _Int mScore;
    protected GH_GameObjectAllocater mAllocater;
    /// <summary>
    /// Last tier painted, from 0 to 3. UpdateStar compares against it so the burst plays on
    /// entering a tier, not on every score update.
    /// </summary>
    protected int mCurrentStarCount;

    public int score { get { return mScore._value; } }

    void Awake()
    {
        instance = this;
        mAutoScore.onChanged = UpdateStar;
        mScore = new _Int();
    }

    public void AddScore(int score)
    {
        mScore._value += score;
        // Adds to the total, then hands the new total to the widget with the 2000 argument.
        // SetScore passes the same kind of value through SetNumIM instead.
        mAutoScore.SetNum(mScore._value, 2000.0f);
    }

    public void SetScore(int score)
    {
        mScore._value = score;
        mAutoScore.SetNumIM(mScore._value);
    }

    public void UpdateStarPosition()
    {
        GH_GameDropLevelInfo currentLevelInfo = GH_GameStageDropDriver.instance.currentLevel;
        mAutoScore.starScore1 = currentLevelInfo.mTarget.mStar1Score;
        mAutoScore.starScore2 = currentLevelInfo.mTarget.mStar2Score;
        mAutoScore.starScore3 = currentLevelInfo.mTarget.mStar3Score;

        mAutoScore.SetNumIM(0);
    }

    private void UpdateStar(int score)
    {
        GH_GameDropLevelInfo currentLevelInfo = GH_GameStageDropDriver.instance.currentLevel;

        // Tiers are tested from the highest down, so the first threshold reached wins. Example
        // with thresholds 1000/2000/3000: a score of 2500 fails the 3000 check and passes 2000.
        // That lights mStar1[0] and both mStar2 sprites and grays all three mStar3 sprites.
        if (score >= currentLevelInfo.mTarget.mStar3Score)
        {
            mStar1[0].SetSprite("score_star");
            mStar2[0].SetSprite("score_star");
            mStar2[1].SetSprite("score_star");
            mStar3[0].SetSprite("score_star");
            mStar3[1].SetSprite("score_star");
            mStar3[2].SetSprite("score_star");

            // Any change into this tier, up or down, launches the burst at this tier's root.
            // Repeated updates within the same tier do not.
            if (mCurrentStarCount != 3)
            {
                Vector3 vPosition = mStarRoot[2].transform.position;

                LuanchAnim(vPosition);
            }
            mCurrentStarCount = 3;
        }
        else if (score >= currentLevelInfo.mTarget.mStar2Score)
        {
            mStar1[0].SetSprite("score_star");
            mStar2[0].SetSprite("score_star");
            mStar2[1].SetSprite("score_star");
            mStar3[0].SetSprite("score_graystar");
            mStar3[1].SetSprite("score_graystar");
            mStar3[2].SetSprite("score_graystar");

            if (mCurrentStarCount != 2)
            {
                Vector3 vPosition = mStarRoot[1].transform.position;
                
                LuanchAnim(vPosition);
            }
            mCurrentStarCount = 2;
        }
        else if (score >= currentLevelInfo.mTarget.mStar1Score)
        {
            mStar1[0].SetSprite("score_star");
            mStar2[0].SetSprite("score_graystar");
            mStar2[1].SetSprite("score_graystar");
            mStar3[0].SetSprite("score_graystar");
            mStar3[1].SetSprite("score_graystar");
            mStar3[2].SetSprite("score_graystar");

            if (mCurrentStarCount != 1)
            {
                Vector3 vPosition = mStarRoot[0].transform.position;

                LuanchAnim(vPosition);
            }
            mCurrentStarCount = 1;
        }
        else
        {
            // Falling below the first threshold only grays the sprites and resets the tier to 0;
            // no burst is played.
            mStar1[0].SetSprite("score_graystar");
            mStar2[0].SetSprite("score_graystar");
            mStar2[1].SetSprite("score_graystar");
            mStar3[0].SetSprite("score_graystar");
            mStar3[1].SetSprite("score_graystar");
            mStar3[2].SetSprite("score_graystar");
            mCurrentStarCount = 0;
        }
    }

    protected void LuanchAnim(Vector3 pos)
    {
        GameObject obj = null;
        tk2dSpriteAnimator anim = null;

        // The allocator is fetched from the manager on first use and cached for later bursts.
        if (mAllocater == null)
            GH_GameObjectManager.Instance().GetAllocater(GH_AllocaterName.Tk2dSpriteAnimation, ref mAllocater);

        // If no pooled object is free, no burst is shown, but the sound below still plays.
        if (mAllocater.GetFree(ref obj))
        {
            obj.SetActive(true);
            pos.z = -15;
            obj.transform.position = pos;
            anim = obj.GetComponent<tk2dSpriteAnimator>();
            anim.DefaultClipId = anim.GetClipIdByName("anim12_");

            anim.AnimationCompleted += GH_StaticFunction.AnimationCompleteDelegate;
            anim.Play("anim12_");
        }

        GH_AudioControl.instance.Play("X_X");
    }
}
