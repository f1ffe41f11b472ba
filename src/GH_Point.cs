/*
 * Spins the lucky wheel pointer to a chosen prize slot and reports where it stops. RunTo picks a
 * start angle for the target slot and enables Update. Update eases the rotation down and lights
 * the flag of each slot the pointer passes. At the end it notifies GH_Start, plays a sound,
 * highlights the won slot and moves the end effect onto its prize. Slots are numbered 1 to 12 and
 * map to array index slot - 1.
 */
using UnityEngine;

public class GH_Point : MonoBehaviour
{
    public GameObject[] mIndexFlag;

    public GH_Start mStart;

    public GH_PointEndEffect mEndEffect;

    public static GH_Point instance = null;

    protected float mTimeDelta;
    protected float mStartAngle;
    protected float mCurrentAngle;
    protected float mLimitAngle;

    protected bool mEnable;

    protected int mLastIndex = -1;
    protected int mCurrentIndex = -1;

    void Awake()
    {
        instance = this;

        // Easing stops when the remaining angle reaches 270, so the final rotation is mStartAngle
        // + 270.
        mLimitAngle = 270.0f;
    }

    void Update()
    {
        if (!mEnable)
        {
            return;
        }

        mTimeDelta += Time.deltaTime;
        // The remaining angle falls from 4320 (12 turns) at t = 0 toward 0 as arctan nears pi/2.
        // It reaches 270 when atan(t) = 0.9375 * pi/2, about 10.2 seconds in.
        mCurrentAngle = (360.0f * 12.0f) * (1 - Mathf.Atan(mTimeDelta) / (Mathf.PI * 0.5f));
        // The slot is read from the rotation set at the end of the previous frame.
        mCurrentIndex = GetAngleIndex(gameObject.transform.localEulerAngles.z);

        if (mLastIndex != mCurrentIndex)
        {
            OnIndexChanged(mLastIndex, mCurrentIndex);
            mLastIndex = mCurrentIndex;
        }

        if (mCurrentAngle <= mLimitAngle)
        {
            mCurrentAngle = mLimitAngle;
            mEnable = false;

            mStart.OnRotateEnd();

            GH_AudioControl.instance.Play("final_trigger");

            // mCurrentIndex must be 1 to 12 here. The end effect is placed 5 units lower on z than
            // the won present.
            GH_Presents present = GH_LuckyWheel.mInstance.present[mCurrentIndex - 1];
            Vector3 v = present.transform.localPosition;
            v.z -= 5.0f;

            GH_Tweener t = null;

            t = mIndexFlag[mCurrentIndex - 1].GetComponent<GH_Tweener>();
            t.Reset();
            t.Play(true);
            t.enabled = true;

            mEndEffect.Show(v, present.id, present.count);
        }

        gameObject.transform.localRotation = Quaternion.AngleAxis(mStartAngle + mCurrentAngle, Vector3.forward);
    }

    public void RunTo(int index)
    {
        // Setting time back to 0 restarts the easing at 4320 degrees.
        mEnable = true;
        mTimeDelta = 0.0f;
        mCurrentAngle = 0.0f;
        mStartAngle = GetStartAngle(index);
    }

    public void OnIndexChanged(int last, int current)
    {
        // Slot 0 means no slot, so it has no flag to toggle.
        if (last > 0)
        {
            mIndexFlag[last - 1].SetActive(false);
        }

        if (current > 0)
        {
            mIndexFlag[current - 1].SetActive(true);
        }
    }

    protected int GetAngleIndex(float angle)
    {
        // Uses 30-degree sectors whose slot numbers rise with the angle: 4 at 0–30, 5 at 30–60, up
        // to 12 at 240–270, then 1, 2 and 3 through 270–360. Angles outside 0 to 360 give 0.
        if (angle >= 0 && angle < 30)
        {
            return 4;
        }

        if (angle >= 330 && angle < 360)
        {
            return 3;
        }

        if (angle >= 300 && angle < 330)
        {
            return 2;
        }

        if (angle >= 270 && angle < 300)
        {
            return 1;
        }

        if (angle >= 240 && angle < 270)
        {
            return 12;
        }

        if (angle >= 210 && angle < 240)
        {
            return 11;
        }

        if (angle >= 180 && angle < 210)
        {
            return 10;
        }

        if (angle >= 150 && angle < 180)
        {
            return 9;
        }

        if (angle >= 120 && angle < 150)
        {
            return 8;
        }

        if (angle >= 90 && angle < 120)
        {
            return 7;
        }

        if (angle >= 60 && angle < 90)
        {
            return 6;
        }

        if (angle >= 30 && angle < 60)
        {
            return 5;
        }

        return 0;
    }

    protected float GetStartAngle(int index)
    {
        // Each range places the stop angle mStartAngle + 270 in the middle 20 degrees of the
        // slot's sector. For slot 1, (-R - 270) + 270 = -R, and R from 65 to 85 gives z from 275
        // to 295, inside 270 to 300.
        switch (index)
        {
            case 1: // 270 - 300
                {
                    return -Random.Range(65.0f, 85.0f) - mLimitAngle;
                }
            case 2:// 300~330
                {
                    return -Random.Range(35.0f, 55.0f) - mLimitAngle;
                }
            case 3:// 330~360
                {
                    return -Random.Range(5.0f, 25.0f) - mLimitAngle;
                }
            case 4:// 0~30
                {
                    return -Random.Range(335.0f, 355.0f) - mLimitAngle;
                }
            case 5:// 30~60
                {
                    return -Random.Range(305.0f, 325.0f) - mLimitAngle;
                }
            case 6: // 60~90
                {
                    return -Random.Range(275.0f, 295.0f) - mLimitAngle;
                }
            case 7:// 90~120
                {
                    return -Random.Range(245.0f, 265.0f) - mLimitAngle;
                }
            case 8:// 120~150
                {
                    return -Random.Range(215.0f, 235.0f) - mLimitAngle;
                }
            case 9:// 150~180
                {
                    return -Random.Range(185.0f, 205.0f) - mLimitAngle;
                }
            case 10:// 180~210
                {
                    return -Random.Range(155.0f, 175.0f) - mLimitAngle;
                }
            case 11:// 210~240
                {
                    return -Random.Range(125.0f, 145.0f) - mLimitAngle;
                }
            case 12:// 240~270
                {
                    return -Random.Range(95.0f, 115.0f) - mLimitAngle;
                }
            default:
                {
                    // An unknown slot starts from 0, so the spin stops at 270 degrees, which is
                    // slot 1.
                    return 0;
                }
        }
    }
}
