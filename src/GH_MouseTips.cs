/*
 * A single shared hover popup, reached through the static _instance set in Awake, that shows text
 * on a resizable background and hides either at once or after a delay counted down in Update.
 * mShowCount weighs Show calls against Hide calls, and the popup hides only when it falls to zero;
 * mLastID remembers the caller so a repeated Show from it is skipped.
 */
using UnityEngine;

public class GH_MouseTips : MonoBehaviour {

    public static GH_MouseTips _instance = null;

    public EasyFontTextMesh mText;
    public tk2dSlicedSprite mBG;

    protected int mShowCount = 0;

    protected bool mEnableHide = false;
    protected float mHideDelta = 0.0f;
    protected float mHideTime = 0.0f;

    protected int mLastID = -1;

	// Use this for initialization
	void Awake () {
        _instance = this;
        // Starts hidden; the decrement inside Hide is clamped back to 0.
        Hide(0);
	}

    // Update is called once per frame
    void Update()
    {
        if (mEnableHide)
        {
            mHideDelta -= Time.deltaTime;

            if (mHideDelta <= 0.0f)
            {
                mHideDelta = mHideTime;
                mEnableHide = false;
                gameObject.SetActive(false);
                mLastID = -1;
            }
        }
    }

    public void Show(int id, string text, Color col, float width, float height = 40.0f)
    {
        // A repeat from the current caller returns before mShowCount is incremented.
        if(mLastID == id)
        {
            return;
        }

        mLastID = id;

        gameObject.SetActive(true);

        mText.Text = text;
        mText.SetColor(col);
        mBG.dimensions = new Vector2(width, height);
        // Cancels any pending delayed hide so the popup stays up.
        mEnableHide = false;

        mShowCount++;
    }

    public void Hide(float timeDelta)
    {
        mShowCount--;

        if(mShowCount <= 0)
        {
            // Clamped so extra Hide calls cannot push the count negative.
            mShowCount = 0;

            if(timeDelta <= 0)
            {
                gameObject.SetActive(false);
                mLastID = -1;
            }
            else
            {
                mHideTime = timeDelta;
                mHideDelta = timeDelta;
                mEnableHide = true;
            }
        }
    }
}
