/*
 * Swaps the cursor sprite to a pressed frame when the left mouse button goes down and back to the
 * normal frame when it comes up, polling input each frame. SetCursor gives both frames the same
 * sprite, so presses show no change until the two names differ again.
 */
using UnityEngine;

public class GH_CursorClick : MonoBehaviour 
{
    public tk2dSprite mCursorSpr;

    public string mSprNameNormal = string.Empty;
    public string mSprPress = string.Empty;

	// Use this for initialization
	void Start () 
    {	
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Down is checked first with else-if, so if one frame reports both down and up, only the
        // pressed sprite is applied.
        if (Input.GetMouseButtonDown(0))
        {
            if (mCursorSpr != null)
            {
                mCursorSpr.SetSprite(mSprPress);
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            if (mCursorSpr != null)
            {
                mCursorSpr.SetSprite(mSprNameNormal);
            }
        }	    
	}

    public void Reset()
    {
        if (mCursorSpr != null)
        {
            mCursorSpr.SetSprite(mSprNameNormal);
        }
    }
    
    public void SetCursor(string sprName)
    {
        if (mCursorSpr != null)
        {
            mCursorSpr.SetSprite(sprName);
        }

        mSprNameNormal = sprName;
        mSprPress = sprName;
    }
}
