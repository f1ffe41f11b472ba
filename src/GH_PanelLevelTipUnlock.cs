/*
 * Fades a panel in or out and sets its two text labels. Setting show to a new value starts a fade
 * that Update runs at five alpha units per second, so a full fade takes 0.2 seconds; showing
 * activates the object at once, while hiding deactivates it only once alpha reaches 0.
 */
using UnityEngine;

public class GH_PanelLevelTipUnlock : MonoBehaviour {

    public tk2dTextMesh mTextName;
    public tk2dTextMesh mTextType;

    protected bool mUpdateFlag = false;
    protected bool mShow = false;
    protected float mAlpha = 0.0f;

    // Use this for initialization
    void Start () {
	
	}

    // Update is called once per frame
    void Update () {
        if(!mUpdateFlag)
        {
            return;
        }

        if(mShow)
        {
            // At 60 frames per second each frame adds about 0.083, so alpha climbs from 0 to 1 in
            // 12 frames.
            mAlpha += Time.deltaTime * 5.0f;
            
            if(mAlpha >= 1.0f)
            {
                mAlpha = 1.0f;
                mUpdateFlag = false;                
            }
        }
        else
        {
            mAlpha -= Time.deltaTime * 5.0f;

            if (mAlpha <= 0.0f)
            {
                mAlpha = 0.0f;
                mUpdateFlag = false;

                gameObject.SetActive(false);
            }
        }
    }

    public bool show
    {
        get
        {
            return mShow;
        }
        set
        {
            // Setting the current value again starts no fade, though showing still reactivates the
            // object.
            if(value != mShow)
            {
                mUpdateFlag = true;
            }

            mShow = value;

            if(mShow)
            {
                gameObject.SetActive(true);
            }
        }
    }

    public string foodName
    {
        set
        {
            // A null label is skipped silently; the same holds for foodType.
            if (mTextName != null)
            {
                mTextName.text = value;
            }
        }
    }

    public string foodType
    {
        set
        {
            if (mTextType != null)
            {
                mTextType.text = value;
            }            
        }        
    }        
}
