/*
 * Moves a star from its own local position toward a target drop object, then triggers that
 * object's tile. DoLuanch starts a flight, FixedUpdate advances it and OnTarget finishes it by
 * deactivating the star. A static counter shared by all stars tracks flights in progress. Each
 * finished or aborted flight reports to the driver through OnSkillState, and when the counter
 * reaches zero the driver runs DoAllSkill.
 */
using UnityEngine;


public class GH_DropSkillStar : MonoBehaviour
{
    public int mStarIndex;
    public GH_DropObject mTarget;
    public ParticleSystem mParticle;

    protected static int mLuanchCount = 0;
    public int mSkillNumber = -1;
    protected bool mEnableFly;
    protected Vector3 mFrom = Vector3.zero;
    protected Vector3 mTo = Vector3.zero;
    protected float mTimeDelta;
    protected float mDistance;

    protected Transform mTransTemp;
    /// <summary>
    /// Incremented in each Awake, so every star gets the next sequential mStarIndex.
    /// </summary>
    public static int MINDEX = 0;

    void Awake()
    {
        mTransTemp = transform;
        mStarIndex = MINDEX++;
    }

    void FixedUpdate()
    {
        if (!mEnableFly)
            return;

        // If the target was deactivated mid-flight, the flight ends without triggering but still
        // counts as finished.
        if (!mTarget.gameObject.activeSelf)
        {
            mEnableFly = false;
            gameObject.SetActive(false);

            mLuanchCount--;
            GH_GameStageDropDriver.instance.OnSkillState(mSkillNumber, false);
            if (mLuanchCount <= 0)
            {
                if (mLuanchCount < 0)
                    Debug.LogError("mLuanchCount < 0  " + mLuanchCount);

                GH_GameStageDropDriver.instance.DoAllSkill();
            }
            return;
        }

        // Progress grows at 750 units of path per second. With mDistance 375 and a 0.02 s step it
        // rises 0.04 per step and reaches 1 after 25 steps. It runs on to 1.1, where OnTarget
        // fires; Vector3.Lerp clamps at 1, so the star rests on the target for the extra 0.1.
        mTimeDelta += Time.fixedDeltaTime * (750/mDistance);
        if (mTimeDelta >= 1.1f)
        {
            mTimeDelta = 1.1f;
            OnTarget();
        }

        mTransTemp.localPosition = Vector3.Lerp(mFrom, mTo, mTimeDelta);
    }

    public void DoLuanch(GH_DropObject target, int skillNumber)
    {
        if (target == null)
        {
            Debug.LogError("GH_DropSkillStar::DoLuanch target == null");
            return;
        }

        mFrom = mTransTemp.localPosition;
        mTo = target.transform.localPosition;
        // Aims half a tile above the target's position.
        mTo.y += GH_DropTilesBox.TILE_SIZE.y * 0.5f;

        // Counted before the immediate-hit check so that OnTarget's decrement stays balanced.
        mLuanchCount++;
        mTarget = target;
        mSkillNumber = skillNumber;

        // A zero-length flight hits at once, which also keeps mDistance, later used as a divisor,
        // from being 0.
        if (mFrom == mTo)
        {
            OnTarget();
            return;
        }

        mFrom.z = -5;
        mTo.z = -5;
        mTimeDelta = 0;
        mEnableFly = true;
        // Rotates the sprite so its left-pointing axis faces the direction of flight.
        mTransTemp.localRotation = Quaternion.FromToRotation(Vector3.left, mTo - mFrom);
        renderer.enabled = true;

        mDistance = Vector3.Distance(mTo, mFrom);
    }

    private void OnTarget()
    {
        if (mTarget == null)
        {
            Debug.LogError("mTarget == null");
            return;
        }

        renderer.enabled = false;
        GH_GameStageDropDriver.instance.LuanchBlink(mTransTemp.localPosition, -10, 0);
        mTarget.mTile.DoTrigger(GH_GameStageDropDriver.instance.MarkSerialNumber, true);

        mLuanchCount--;
        GH_GameStageDropDriver.instance.OnSkillState(mSkillNumber, false);

        mEnableFly = false;
        if (mLuanchCount <= 0)
        {
            if (mLuanchCount < 0)
                Debug.LogError("mLuanchCount < 0  " + mLuanchCount);

            GH_GameStageDropDriver.instance.DoAllSkill();
        }

        gameObject.SetActive(false);

    }
}
