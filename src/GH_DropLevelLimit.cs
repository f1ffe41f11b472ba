/*
 * Tracks a level's move or time limit and shows it through text meshes, a warning notice and audio
 * cues. ActiveStepLimit or ActiveTimeLimit puts it into one mode. In step mode, callers spend
 * moves with ReduceStep. In time mode, the countdown runs in FixedUpdate once enableTime or
 * AddTime turns it on, and at zero it hands the result to GH_GameStageDropDriver. Below five moves
 * or twenty seconds a condition flag is set, and the notice is re-shown and its tweens restarted
 * on each change. The flags, counters and scale values are shared by the wobble and pulse helpers.
 */
using UnityEngine;

public class GH_DropLevelLimit : MonoBehaviour {
    public EasyFontTextMesh mStepText;
    public EasyFontTextMesh mTimeText;
    public tk2dTextMesh mLabelStep;
    public tk2dTextMesh mLabelTime;
    public GameObject mNotice;

    /// <summary>
    /// Set by ActiveTimeLimit and cleared by ActiveStepLimit; only while it is true may the
    /// enableTime setter change mTimeEnable.
    /// </summary>
    protected bool mTimeLevel = false;
    protected bool mStepEnable = false;
    protected bool mTimeEnable = false;
    /// <summary>
    /// Moves the level started with; only mStepLimit changes after activation, and costStep is the
    /// difference between them.
    /// </summary>
    protected _Int mTotalStep = null;
    protected _Int mStepLimit = null;
    protected float mTotalTime = 0;
    protected float mTimeLimit = 0;
    protected float mTime = 0;
    protected bool mStepCondition = false;
    protected bool mTimeCondition = false;
    protected bool mFlag = false;
    protected float mInterval = 0;

    /*
     * 左右旋转
     * 
     */
    protected int mLastSec = 0;
    /// <summary>
    /// Phase of the wobble in AutoRotate; it grows by 20 per second, so one wobble of 10π lasts
    /// about 1.57 seconds.
    /// </summary>
    protected float mRotateTimeDelta = 0;
    protected bool mRotateSleep = false;
    protected bool mShowWarning = false;
	// Use this for initialization
    public static GH_DropLevelLimit instance = null;
	/// <summary>
	/// Registers the singleton and creates the two step counters, so Awake must run before
	/// ActiveStepLimit, ActiveTimeLimit or any step call.
	/// </summary>
	void Awake () 
    {
        instance = this;
        mTotalStep = new _Int();
        mStepLimit = new _Int();
	}
    protected float mFontSizeX = 1;
    protected float mFontSizeY = 1;
    void FixedUpdate()
    {
        {
            if (mTimeEnable)
            {
                // Counts down in fixed steps only while enabled; ActiveTimeLimit leaves it
                // disabled, so the clock waits for enableTime = true or AddTime.
                mTimeLimit -= Time.fixedDeltaTime;
                // The low-time state begins once, at 20 seconds left; the popup and sound also
                // need showWarning and then clear it, but the notice pulses below follow
                // mTimeCondition alone.
                if (mTimeCondition == false && mTimeLimit <= 20)
                {
                    mTimeCondition = true;

                    if (mShowWarning == true)
                    {
                        GH_PopTips.Show("你只剩20秒了！", 0.75f);
                        GH_AudioControl.instance.Play("bubble_overline");
                        mShowWarning = false;
                    }
                }

                if (mTimeLimit <= 0)
                {
                    // At zero: if the targets are met the level ends as a success; if the player
                    // can still act it ends as a failure with the time popup; otherwise only
                    // mTimeUp is raised on the driver.
                    if (GH_GameStageDropDriver.instance.IsTargetFinished ())
                    {
                        GH_GameStageDropDriver.instance.OnLevelFinished (true, 0, emPopupType.pt_count, true);
                    }
                    else if (GH_GameStageDropDriver.instance.IsOperateAble ())
                    {
						GH_PanelPopup.mLastRet = -1;
                        GH_GameStageDropDriver.instance.OnLevelFinished (false, 0, emPopupType.pt_time, true);
                    }
                    else
                    {
                        GH_GameStageDropDriver.mTimeUp = true;
                    }

                    // Clamping to zero and disabling stops any further countdown, so the timeout
                    // branch runs once.
                    mTimeLimit = 0;
                    mTimeEnable = false;
                    mTimeCondition = false;

                    mTimeText.Size = 32.0f;
                }

                // Redraws only when the whole second changes, for example 20.01 to 19.99 moves the
                // value from 20 to 19; the % 60 keys the check to seconds within a minute.
                if ((int)(mTimeLimit % 60) != mLastSec)
                {
                    mLastSec = (int)(mTimeLimit % 60);

                    mTimeText.Text = "" + (int)mTimeLimit;

                    if (mTimeCondition == true)
                    {
                        mNotice.GetComponent<EasyFontTextMesh>().Text = "" + (int)mTimeLimit;

                        GH_Tweener[] dObjArr = null;
                        dObjArr = mNotice.GetComponents<GH_Tweener>();

                        for (int index = 0, length = dObjArr.Length; index < length; index++)
                        {
                            dObjArr[index].Reset();
                            dObjArr[index].Play(true);
                            dObjArr[index].enabled = true;
                        }

                        mNotice.SetActive(true);
                    }
                }
            }
        }
    }

    private void AutoRotate()
    {
        if (mRotateSleep == false)
        {
            mRotateTimeDelta += Time.deltaTime * 20;
            // When the phase reaches 10π the wobble stops and the phase resets to 0, so RotateText
            // starts the next wobble from the beginning.
            if (mRotateTimeDelta >= 3.1415926f * 10)
            {
                mRotateTimeDelta = 3.1415926f * 10;

                mRotateSleep = true;
                mRotateTimeDelta = 0;
            }

            // Damping factor that falls linearly from 1 to 0 over one wobble, so the ±20 degree
            // sway dies out; the step text has priority over the time text.
            float radio = 1 - mRotateTimeDelta / (3.1415926f * 10);
            if (mStepCondition == true)
            {
                mStepText.gameObject.transform.localRotation = Quaternion.AngleAxis(20 * Mathf.Sin(mRotateTimeDelta) * radio, Vector3.forward);
            }
            else if (mTimeCondition == true)
            {
                mTimeText.gameObject.transform.localRotation = Quaternion.AngleAxis(20 * Mathf.Sin(mRotateTimeDelta) * radio, Vector3.forward);
            }
        }
    }

    public void RotateText()
    {
        mRotateSleep = false;
    }

    public void ActiveStepLimit(int step)
    {
        // Switches to move mode: the time display is hidden and reset, and total and remaining
        // moves both start at step.
        mTimeLevel = false;

        mStepEnable = true;
        mTimeEnable = false;
        mTotalStep._value = step;
        mStepLimit._value = step;

        mTotalTime = 0;
        mTimeLimit = 0;

        mTimeText.gameObject.SetActive(false);
        mLabelTime.gameObject.SetActive(false);
        mStepText.gameObject.SetActive(true);
        mLabelStep.gameObject.SetActive(true);
        mStepText.Text = "" + mStepLimit._value;

        mStepCondition = false;
        mStepText.Size = 32.0f;
        mStepText.FontSize = 32;
        mStepText.gameObject.transform.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// Switches to time mode with the countdown paused; callers must enable it before time runs.
    /// </summary>
    public void ActiveTimeLimit(float timeDelta)
    {
        mTimeLevel = true;

        mStepEnable = false;
        mTimeEnable = false;

        mTotalTime = timeDelta;
        mTimeLimit = timeDelta;

        mTotalStep._value = 0;
        mStepLimit._value = 0;

        mTimeText.gameObject.SetActive(true);
        mLabelTime.gameObject.SetActive(true);
        mStepText.gameObject.SetActive(false);
        mLabelStep.gameObject.SetActive(false);
        mTimeText.Text = "" + (int)mTimeLimit;

        mTimeCondition = false;
        mTimeText.Size = 32.0f;
        mTimeText.FontSize = 32;
        mTimeText.gameObject.transform.localRotation = Quaternion.identity;
    }

    public void SetStep(int step)
    {
        mStepLimit._value = step;
        mStepText.Text = "" + step;
    }

    /// <summary>
    /// Sets the remaining seconds without touching mTotalTime, so costTime measures from the
    /// activated total.
    /// </summary>
    public void SetTime(float time)
    {
        mTimeLimit = time;
        mTimeText.Text = "" + (int)time;
    }

    /// <summary>
    /// Ignored in step mode; it only lowers the limit, and the display and timeout checks catch up
    /// on the next FixedUpdate.
    /// </summary>
    public void ReduceTime(float time, bool showWarning = true)
    {
        if (mStepEnable == true)
            return;

        mTimeLimit -= time;

    }

    /// <summary>
    /// Adds time and restarts the countdown; it does not raise mTotalTime, so with 60 total and 10
    /// added at 60 left, costTime reads -10.
    /// </summary>
    public void AddTime(float time)
    {
        if (mStepEnable == true)
            return;

        mTimeLimit += time;
        mTimeEnable = true;
    }

    /// <summary>
    /// Reports "no moves left" only in step mode; time levels always return false.
    /// </summary>
    public bool IsStepNull()
    {
        if (mStepEnable == false)
            return false;

        if (mStepLimit <= 0)
            return true;

        return false;
    }

    /// <summary>
    /// Does nothing outside step mode or when no moves remain. Example: 6 left, step 1 gives 5,
    /// which sets mStepCondition once, pops the tip and plays the sound and bump effect.
    /// </summary>
    public void ReduceStep(int step = 1, bool showWarning = true)
    {
        if (mStepEnable == false)
            return;

        if (mStepLimit <= 0)
            return;

        mStepLimit._value -= step;

        RotateText();

        if (mStepLimit <= 5 && showWarning == true && mStepCondition == false)
        {
            mStepCondition = true;

            GH_PopTips.Show("你只剩5步了！", 0.75f);
            GH_AudioControl.instance.Play("bubble_overline");
            GH_PanelSkillItem.instance.PlayAssignBumpEffect();
        }

        // Overshoot is clamped, for example 2 left minus 3 gives 0, and clearing the condition
        // stops the notice for the final value.
        if (mStepLimit <= 0)
        {
            mStepLimit._value = 0;
            mStepText.Size = 32.0f;
            mStepCondition = false;
        }

        mStepText.Text = "" + mStepLimit._value;

        // While low on moves, each spent move re-shows the notice with the new count and restarts
        // all its tweens.
        if (mStepCondition == true)
        {
            mNotice.GetComponent<EasyFontTextMesh>().Text = "" + mStepLimit._value;

            GH_Tweener[] dObjArr = null;
            dObjArr = mNotice.GetComponents<GH_Tweener>();

            for (int index = 0, length = dObjArr.Length; index < length; index++)
            {
                dObjArr[index].Reset();
                dObjArr[index].Play(true);
                dObjArr[index].enabled = true;
            }

            mNotice.SetActive(true);
        }
    }

    /// <summary>
    /// Raises only the remaining count, so costStep drops; with 20 total, 20 left and 5 added it
    /// reads -5.
    /// </summary>
    public void AddStep(int step)
    {
        if (mStepEnable == false)
            return;

        mStepLimit._value += step;
        mStepText.Text = "" + mStepLimit._value;
    }

    public int costStep
    {
        get { return mTotalStep - mStepLimit; }
    }

    public float costTime
    {
        get { return mTotalTime - mTimeLimit; }
    }

    public int currentStep
    {
        get { return mStepLimit._value; }
    }

    public float currentTime
    {
        get { return mTimeLimit; }
    }

    public bool enableStep
    {
        get { return mStepEnable; }
    }

    public bool enableTime
    {
        get { return mTimeEnable; }
        // Ignored in step levels, so the timer can be turned on only after ActiveTimeLimit.
        set
        {
            if (mTimeLevel == true)
                mTimeEnable = value;
        }
    }

    public Vector3 numPosition
    {
        get { return mStepText.transform.position; }
    }
    /// <summary>
    /// Pulses the scale between 1 and 2 in steps of 0.02 per call. In step mode it also rests 0.8
    /// seconds at 1 before growing again. Its two if blocks are separate, so the call that reaches
    /// 2 also takes the first shrink step. In time mode it bounces with no rest. Both modes share
    /// mFontSizeX, mFontSizeY and mFlag.
    /// </summary>
    private void ChangeFontSize()
    {
        if (mStepCondition == true)
        {
            if (mFlag == false)
            {
                mFontSizeX += 0.02f;
                mFontSizeY += 0.02f;
                mInterval = 0;
                if (mFontSizeX >= 2 && mFontSizeY >= 2)
                {
                    mFlag = true;
                }
            }

            if (mFlag == true)
            {
                mFontSizeX -= 0.02f;
                mFontSizeY -= 0.02f;
                if (mFontSizeX <= 1 && mFontSizeY <= 1)
                {
                    mFontSizeX = 1;
                    mFontSizeY = 1;
                    mInterval += Time.deltaTime;
                    if (mInterval >= 0.8f)
                    {
                        mFlag = false;
                    }

                }
            }
            mStepText.transform.localScale = new Vector2(mFontSizeX, mFontSizeY);
        }

        if (mTimeCondition == true)
        {
            if (mFlag == false)
            {
                mFontSizeX += 0.02f;
                mFontSizeY += 0.02f;
                if (mFontSizeX >= 2 && mFontSizeY >= 2)
                {
                    mFlag = true;
                }
            }
            else if (mFlag == true)
            {
                mFontSizeX -= 0.02f;
                mFontSizeY -= 0.02f;
                if (mFontSizeX <= 1 && mFontSizeY <= 1)
                {
                    mFlag = false;
                }
            }
            mTimeText.transform.localScale = new Vector2(mFontSizeX, mFontSizeY);
        }
    }

    public bool timeLevel
    {
        get { return mTimeLevel; }
    }

    /// <summary>
    /// Clears both warning states and restores unit scale on both texts; the pulse's own scale
    /// values and mFlag are left as they are.
    /// </summary>
    public void NormalSize()
    {
        mTimeCondition = false;
        mStepCondition = false;
        mStepText.transform.localScale = new Vector2(1, 1);
        mTimeText.transform.localScale = new Vector2(1, 1);
    }

    public bool showWarning
    {
        get { return mShowWarning; }
        set { mShowWarning = value; }
    }
}
