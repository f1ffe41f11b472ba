/*
 * Shows a short pop-up message through the UI manager's _PopUpTips panel. ShowTipBG fades the text
 * in while sliding it up; when that tween finishes, HoldTipBG waits the given duration, HideTipBG
 * fades it out while sliding further up, and DisActive closes the panel. Each step is named as a
 * string in callWhenFinished or Invoke.
 */
using UnityEngine;

public class GH_PopTips : MonoBehaviour {

    public tk2dSlicedSprite mPopTip;

    public GH_TweenAlpha mBG;

    public GH_TweenPosition mBG1;

    public tk2dTextMesh mText;

    private float mTextLength;
    private float mPopTipsLength;

    protected float mVisTime = 0.0f;

    public static void Show(string str, float dur = 0.75f)
    {
        GH_PopTips ins = null;

        GameObject obj = null;
        // Does nothing when the UI manager reports the panel could not be shown.
        if (GH_UIManager.Show("_PopUpTips", ref obj, emUIArea.mid_center))
        {
            ins = obj.GetComponentInChildren<GH_PopTips>();

            ins.ShowTipBG(str, dur);
    	}
    }

	// Use this for initialization
	void Awake () {
	}

    // Update is called once per frame
    void Update () {

    }

    public void ShowTipBG(string text, float dur = 0.75f)
    {
        mVisTime = dur;
        gameObject.SetActive(true);
        mText.Text = text;

        // Text and background start fully transparent so the alpha tween fades them in from 0.
        Color col = mText.color;
        col.a = 0.0f;
        mText.color = col;

        col = mPopTip.color;
        col.a = 0.0f;
        mPopTip.color = col;

        mBG.from = 0.0f;
        mBG.to = 1.0f;

        mBG.Reset();
        mBG.enabled = true;
        mBG.Play(true);

        mBG1.Reset();
        mBG1.enabled = true;
        mBG1.Play(true);
        mBG1.from = new Vector3(0.0f, -25.0f, 0.0f);
        mBG1.to = new Vector3(0.0f, 0.0f, 0.0f);
        
        mTextLength = mText.Text.Length;
        // Width is 22 units per character plus 30 padding: a 10-character message gets a 250 by 50
        // background.
        mPopTipsLength = 22.0f * mTextLength;
        mPopTip.dimensions = new Vector2(mPopTipsLength + 30.0f, 50.0f);

        mBG1.callWhenFinished = "HoldTipBG";
    }

    void HoldTipBG()
    {
        // mVisTime holds the dur passed to ShowTipBG, 0.75 seconds by default.
        Invoke("HideTipBG", mVisTime);
    }

    void HideTipBG()
    {
        mBG.Reset();
        mBG.enabled = true;
        mBG.Play(true);
        mBG.from = 1.0f;
        mBG.to = 0.0f;

        mBG1.Reset();
        mBG1.enabled = true;
        mBG1.Play(true);
        mBG1.from = new Vector3(0.0f, 0.0f, 0.0f);
        mBG1.to = new Vector3(0.0f, 25.0f, 0.0f);

        mBG1.callWhenFinished = "DisActive";
    }

    void DisActive()
    {
        GH_UIManager.Hide("_PopUpTips");
    }



}
