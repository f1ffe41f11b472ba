/*
 * Displays a row of step markers for one to six steps. SetMax must run before SetStep: it clamps
 * the count, activates only the matching layout in mPanelStep and picks that count's marker array.
 * SetStep then turns on the first step markers and turns off the rest, playing a pooled sprite
 * animation at each marker that switches from off to on. The static instance is set in Awake.
 */
using UnityEngine;

public class GH_PanelStep : MonoBehaviour {

    public GH_GameObjectAllocater mAllocater;

    public GameObject []mPanelStep;
    public GameObject []mStep1;
    public GameObject[] mStep2;
    public GameObject[] mStep3;
    public GameObject[] mStep4;
    public GameObject[] mStep5;
    public GameObject[] mStep6;
    public GameObject mIconRound;

    protected GameObject[] mActiveStep;

    protected int mMax;

    public static GH_PanelStep instance = null;
    void Awake()
    {
        instance = this;
    }

    public void SetStep(int step)
    {
        if (mActiveStep == null)
        {
            return;
        }

        // Clamps step into 0..mMax; a step of 8 with mMax 6 lights all six markers.
        if (step <= 0)
        {
            step = 0;
        }

        if (step >= mMax)
        {
            step = mMax;
        }

        for (int i = 0; i < mMax; ++i)
        {
            if (i < step)
            {
                // Only a marker that was off gets the effect, so calling SetStep again with the
                // same value plays nothing.
                if (!mActiveStep[i].activeSelf)
                {
                    GameObject obj = null;
                    tk2dSpriteAnimator animator = null;
                    if (mAllocater == null)
                    {
                        // The allocator is fetched once and kept in the field for later calls.
                        GH_GameObjectManager.Instance().GetAllocater(GH_AllocaterName.Tk2dSpriteAnimation, ref mAllocater);
                    }

                    // When the pool has no free object the marker still turns on, just without the
                    // animation.
                    if (mAllocater.GetFree(ref obj))
                    {
                        obj.SetActive(true);
                        Vector3 p = mActiveStep[i].transform.position;
                        // Uses the marker's world x and y with a fixed z of -10.
                        p.z = -10.0f;

                        obj.transform.position = p;
                        animator = obj.GetComponent<tk2dSpriteAnimator>();
                        animator.DefaultClipId = animator.GetClipIdByName("anim12_");

                        animator.AnimationCompleted += new System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip>(GH_StaticFunction.AnimationCompleteDelegate);
                        animator.Play("anim12_");
                    }
                }

                mActiveStep[i].SetActive(true);
            }            				
			else
			{
                mActiveStep[i].SetActive(false);
			}
        }
    }

    public void SetMax(int max)
    {
        mMax = max;

        // Out-of-range values are clamped, 0 becoming 1 and 9 becoming 6, so mMax always falls in
        // 1..6.
        if (max <= 1)
        {
            mMax = 1;
        }

        if (max >= 6)
        {
            mMax = 6;
        }

        for (int i = 0, cnt = mPanelStep.Length; i < cnt; ++i)
        {
            mPanelStep[i].SetActive(false);
        }

        // mPanelStep needs at least mMax entries; entry k-1 is the layout for k steps.
        mPanelStep[mMax - 1].SetActive(true);

        switch (mMax)
        {
            case 1:
                mActiveStep = mStep1;
                break;
            case 2:
                mActiveStep = mStep2;
                break;
            case 3:
                mActiveStep = mStep3;
                break;
            case 4:
                mActiveStep = mStep4;
                break;
            case 5:
                mActiveStep = mStep5;
                break;
            case 6:
                mActiveStep = mStep6;
                break;
            default:
                mActiveStep = null;
                break;
        }
    }
}
