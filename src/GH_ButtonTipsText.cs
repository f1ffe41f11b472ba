/*
 * Shows a hover tip for a tk2d UI item: on hover-over it either fills the shared GH_MouseTips
 * popup with this component's text, colour and background size or activates a custom tips object,
 * and on hover-out it hides whichever one it used. Each instance takes a distinct index from a
 * static counter, which the shared popup uses to skip a repeated Show from the same caller.
 */
using UnityEngine;

public class GH_ButtonTipsText : MonoBehaviour {

    public tk2dUIItem mItem;
    public GameObject mCustomTips;

    public string mText = string.Empty;
    public Vector3 mLocalPosition = new Vector3(0.0f, -35.0f, 0.0f);
    public float mBGWidth = 100.0f;
    public float mBGHeight = 40.0f;
    public Color mTextColor = Color.black;

    public float mHideTime = 0;

    protected static int mCount = 0;
    protected int mIndex = 0;

// Use this for initialization
    void Awake()
    {
        // Post-increment hands out 0, 1, 2 and so on in Awake order, so no two instances share an
        // index.
        mIndex = mCount++;
    }

    void Start () {
        if(mItem != null)
        {
            mItem.OnHoverOver += new System.Action(OnHover);
            mItem.OnHoverOut += new System.Action(OnHoverOut);
        }
	}

	// Update is called once per frame
	void Update () {
	
	}

    public void OnHover()
    {
        if(mCustomTips == null)
        {
            GH_MouseTips._instance.Show(mIndex, mText, mTextColor, mBGWidth, mBGHeight);
            // Set after Show, as a local position relative to the popup's parent, so every tip
            // using the shared popup moves it to its own spot.
            GH_MouseTips._instance.transform.localPosition = mLocalPosition;
        }
        else
        {
            mCustomTips.SetActive(true);
        }        
    }

    public void OnHoverOut()
    {
        Hide(mHideTime);                
    }

    private void Hide( float timeDelta )
    {
        if (mCustomTips == null)
        {
            GH_MouseTips._instance.Hide(timeDelta);
        }
        else
        {
            mCustomTips.SetActive(false);
        }   
    }
}
