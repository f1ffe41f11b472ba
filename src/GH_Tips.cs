/*
 * Shows a text tip sized to its string that hides itself when its lifetime runs out, and keeps a
 * static list of showing tips in the order they were shown. OnAnyDown hides the oldest listed tip,
 * one per call.
 */
using UnityEngine;
using System.Collections.Generic;

public class GH_Tips : MonoBehaviour {

    public tk2dSlicedSprite mTips;
    public EasyFontTextMesh mText;

    private float mTipWidth;
    private float mTipHeigth;

    private int mTextLength;
    private float mTipsLength;
    private float mTipsHeigth;

    public tk2dUIItem mUIItem;

    public static List<GH_Tips> mListTips = new List<GH_Tips>();

    protected float mLifeTime = 0.0f;
    protected bool mEnableCD;

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
        if(!mEnableCD)
        {
            return;
        }

        mLifeTime -= Time.deltaTime;

        if(mLifeTime <= 0)
        {
            Hide();
        }
	}

    public float GetTipsLength(string str)
    {
        // Same formula as the width in ShowTips: 10 characters at size 20 give 230.
        return str.Length * mText.Size + 30.0f;
    }

    public void ShowTips(Vector3 pos, string str, float timeLife)
    {
        base.gameObject.SetActive(true);
        base.gameObject.transform.localPosition = pos;
        
        mText.Text = str;

        mTextLength = mText.Text.Length;
        mTipsLength = mText.Size * mTextLength;

        // Height is the font size plus 46, so size 20 gives 66.
        mTips.dimensions = new Vector2(mTipsLength + 30.0f, mText.Size + 46.0f);

        mEnableCD = true;
        mLifeTime = timeLife;

        // Showing it again without Hide in between keeps it listed once, as the newest.
        mListTips.Remove(this);
        mListTips.Add(this);
    }

    public void Hide()
    {
        base.gameObject.SetActive(false);
        mEnableCD = true;
        mLifeTime = 0.0f;

        mListTips.Remove(this);
    }

    public static void OnAnyDown()
    {
        if(mListTips.Count > 0)
        {
            // Hide removes the tip from the list, so the next call reaches the next oldest.
            mListTips[0].Hide();
        }
    }
}
