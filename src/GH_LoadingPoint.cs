/*
 * Animates a loading ellipsis: every 0.2 s the text steps through empty, one, two and three dots
 * and then wraps, so a full cycle takes 0.8 s.
 */
using UnityEngine;

public class GH_LoadingPoint : MonoBehaviour {
    protected float mTimeDelta;
    protected int mIndex;
    public EasyFontTextMesh mText;

	void Start () 
    {
	}
	
	void Update () 
    {
        mTimeDelta += Time.deltaTime;

        if (mTimeDelta >= 0.2f)
        {
            // The timer is set to zero instead of reduced, so a long frame still advances only one
            // step.
            mTimeDelta = 0.0f;
            mIndex++;

            if (mIndex > 3)
            {
                mIndex = 0;
            }

            if (mIndex == 0)
            {
                mText.Text = string.Empty;
            }
            else if (mIndex == 1)
            {
                mText.Text = ".";
            }
            else if(mIndex == 2)
            {
                mText.Text = "..";
            }
            else if (mIndex == 3)
            {
                mText.Text = "...";
            }
        }
	}
}
