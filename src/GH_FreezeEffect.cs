/*
 * Fades a set of sprites in or out at one alpha unit per second. Update changes alpha by frame
 * time, stops at 1 or 0, and writes the value into each sprite's color while keeping its RGB.
 */
using UnityEngine;

public class GH_FreezeEffect : MonoBehaviour {
    public tk2dSprite[] mSpr;

    protected bool mEnable;
    protected bool mFlag;
    protected float mAlpha;

	void Start () 
    {
	}
	
	void Update () 
    {
        if (!mEnable)
        {
            return;
        }

        if (mFlag)
        {
            mAlpha += Time.deltaTime;

            if (mAlpha >= 1.0f)
            {
                mAlpha = 1.0f;
                mEnable = false;
            }
        }
        else
        {
            mAlpha -= Time.deltaTime;

            if (mAlpha <= 0)
            {
                mAlpha = 0;
                mEnable = false;
            }
        }

        Color m_cTemp;
        int m_mSprLen = mSpr.Length;

        for (int i = 0; i < m_mSprLen; ++i)
        {
            m_cTemp = mSpr[i].color;
            m_cTemp.a = mAlpha;
            mSpr[i].color = m_cTemp;
        }
	}

    public void Show(bool flag)
    {
        mFlag = flag;

        // Fading in always starts from fully transparent, whatever the current alpha.
        if (flag)
        {
            gameObject.SetActive(true);
            mAlpha = 0.0f;

            Color m_cTemp;
            int m_mSprLen = mSpr.Length;

            for (int i = 0; i < m_mSprLen; ++i)
            {
                m_cTemp = mSpr[i].color;
                m_cTemp.a = mAlpha;
                mSpr[i].color = m_cTemp;
            }

            mEnable = true;
        }
        else if (gameObject.activeSelf)
        {
            Color m_cTemp;
            int m_mSprLen = mSpr.Length;

            for (int i = 0; i < m_mSprLen; ++i)
            {
                m_cTemp = mSpr[i].color;
                m_cTemp.a = mAlpha;
                mSpr[i].color = m_cTemp;
            }

            mEnable = true;
        }
    }
}
