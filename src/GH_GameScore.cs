/*
 * Static store of score counters for the SC, SS, SH and SOSU groups. Each combo setter also raises
 * the matching maximum when the new value is higher, so the maximum holds the best combo since the
 * last Clear. The time, time scale and hit counts are plain values.
 */
using UnityEngine;

public class GH_GameScore 
{
    /// <summary>
    /// All fields are static, so the values are shared program-wide and persist between games until
    /// Clear.
    /// </summary>
    protected static int mSCCombo = 0;
    protected static int mSCComboMax = 0;
    protected static float mSCTime = 0;
    protected static float mSCTimeScale = 0;
    protected static int mSSCombo = 0;
    protected static int mSSComboMax = 0;
    protected static float mSSTime = 0;
    protected static float mSSTimeScale = 0;
    protected static int mSHCombo = 0;
    protected static int mSHComboMax = 0;
    protected static int mSHHitCount = 0;
    protected static int mSHPerfactCount = 0;
    protected static int mSOSUCombo = 0;
    protected static int mSOSUComboMax = 0;

    public static void Clear()
    {
        // Clear is the only way to lower a maximum.
        mSCCombo = 0;
        mSCComboMax = 0;
        mSCTime = 0;
        mSCTimeScale = 0;
        mSSCombo = 0;
        mSSComboMax = 0;
        mSSTime = 0;
        mSSTimeScale = 0;
        mSHCombo = 0;
        mSHComboMax = 0;
        mSHHitCount = 0;
        mSHPerfactCount = 0;
        mSOSUCombo = 0;
        mSOSUComboMax = 0;
    }
    public static int SCCombo
    {
        get { return mSCCombo; }
        // Example: setting SCCombo to 3, then 7, then 0 leaves the combo at 0 and the maximum at
        // 7. Negative values never raise the maximum because it starts at 0.
        set { mSCCombo = value; if (mSCCombo > mSCComboMax) { mSCComboMax = mSCCombo; }}
    }
    public static float SCTime
    {
        get { return mSCTime; }
        set { mSCTime = value; }
    }
    public static float SCTimeScale
    {
        get { return mSCTimeScale; }
        set { mSCTimeScale = value; }
    }
    public static int SSCombo
    {
        get { return mSSCombo; }
        set { mSSCombo = value; if (mSSCombo > mSSComboMax) { mSSComboMax = mSSCombo; } }
    }
    public static float SSTime
    {
        get { return mSSTime; }
        set { mSSTime = value; }
    }
    public static float SSTimeScale
    {
        get { return mSSTimeScale; }
        set { mSSTimeScale = value; }
    }
    public static int SHCombo
    {
        get { return mSHCombo; }
        set { mSHCombo = value; if (mSHCombo > mSHComboMax) { mSHComboMax = mSHCombo; } }
    }
    public static int SHHitCount
    {
        get { return mSHHitCount; }
        set { mSHHitCount = value; }
    }
    public static int SHPerfactCount
    {
        get { return mSHPerfactCount; }
        set { mSHPerfactCount = value; }
    }
    public static int SOSUCombo
    {
        get { return mSOSUCombo; }
        set { mSOSUCombo = value; if (mSOSUCombo > mSOSUComboMax) { mSOSUComboMax = mSOSUCombo; } }
    }
}
