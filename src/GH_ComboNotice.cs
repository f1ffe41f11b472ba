/*
 * Shows a combo count popup with tweens and a sound chosen by the count, tracking live popups in a
 * static counter. OnAlphaZero hides a popup and decrements the counter. If mShowResult is set when
 * the last popup goes, it asks the drop driver to show the combo result with that popup's number
 * and clears the flag.
 */
using UnityEngine;

public class GH_ComboNotice : MonoBehaviour
{
    public GH_SpriteNumber mNumber = null;

    protected int mNum = 0;

    protected static int mComboNoticeCount = 0;
    public static bool mShowResult = false;
    void OnAlphaZero()
    {
        // The counter is shared by all popups, so the result waits until every shown popup is
        // gone. It is reset to 0 below in case it dropped past zero.
        mComboNoticeCount--;
        this.gameObject.SetActive(false);

        if (mShowResult && mComboNoticeCount <= 0)
        {
            GH_GameStageDropDriver.instance.ShowComboResult(mNum);
            mShowResult = false;
            mComboNoticeCount = 0;
        }
    }

    public void Show(int num)
    {
        mComboNoticeCount++;
        mNumber.SetNum(num);
        GH_Tweener[] tweenGroup = this.GetComponents<GH_Tweener>();
        for (int i = 0, imax = tweenGroup.Length; i < imax; i++)
        {
            tweenGroup[i].enabled = true;
            tweenGroup[i].Reset();
            tweenGroup[i].Play(true);
        }

        // Counts below 2 play no sound, and every count above 4 shares the same sound.
        if(num == 2)
        {
            GH_AudioControl.instance.Play("x2-bubble_combo2");
        }
        else if(num == 3)
        {
            GH_AudioControl.instance.Play("x3-bubble_combo3");
        }
        else if(num == 4)
        {
            GH_AudioControl.instance.Play("x4-bubble_combo4");
        }
        else if (num > 4)
        {
            GH_AudioControl.instance.Play("x5-bubble_combo5");
        }

        // Stored so OnAlphaZero can report this popup's number if it turns out to be the last one.
        mNum = num;
    }
}
