/*
 * Draws a non-negative integer with one tk2dSprite per digit. Each sprite is named mPrefix plus
 * its digit, and the sprites are laid out left to right by their widths plus mTextPadding.
 */
using UnityEngine;

public class GH_SpriteNumber : MonoBehaviour {

    public string mPrefix = string.Empty;
    public tk2dSprite[] mSprs;
    protected float mTextPadding = 1.0f;

    protected int mNum = -1;

    // Use this for initialization
    void Start() {

    }

    /// <summary>
    /// Returns false for a negative or unchanged value. Index i holds the 10^i digit, and the loop
    /// runs from the top index down, so the most significant digit sits at x = 0. For 42 with three
    /// sprites: index 2 is hidden, index 1 shows 4 at 0, and index 0 shows 2 after it.
    /// </summary>
    public bool SetNum(int num) {
        if (num < 0 || mNum == num) {
            return false;
        }
        int len = 0;
        len = GetNumLength(num);
        int digit = 0;
        float totalLen = 0.0f;
        float boundsLen = 0.0f;
        for (int i = mSprs.Length - 1; i >= 0; --i) {
            if (i < len) {
                mSprs[i].gameObject.SetActive(true);
                digit = num % (int)Mathf.Pow(10, i + 1) / (int)Mathf.Pow(10, i);
                mSprs[i].SetSprite(mPrefix + digit);                
                boundsLen = mSprs[i].CurrentSprite.GetBounds().size.x;
                mSprs[i].gameObject.transform.localPosition = new Vector3(totalLen, 0.0f, 0.0f);
                totalLen += boundsLen + mTextPadding;
            } else {
                mSprs[i].gameObject.SetActive(false);
            }
        }
        mNum = num;
        return true;
    }

    /// <summary>
    /// Checks powers of ten from 10^count down to 10^1 and returns k+1 for the first 10^k that num
    /// reaches, otherwise 1. With three sprites, 7 gives 1 and 120 gives 3.
    /// </summary>
    protected int GetNumLength(int num) {
        for (int i = 0, len = mSprs.Length; i < len; ++i) {
            if (num / (int)Mathf.Pow(10, len - i) > 0) {
                return len - i + 1;
            }
        }
        return 1;
    }
}
