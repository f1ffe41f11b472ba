/*
 * Turns a button on or off as one unit: its collider input, its optional tween, and a white or
 * grey sprite tint.
 */
using UnityEngine;

public class GH_ButtonState : MonoBehaviour
{
    public tk2dSprite mSprite           = null;         //渲染
    public tk2dUITweenItem mTween       = null;         //动画

    void Start()
    {

    }

    public void SetEnable(bool enable)
    {
        // Uses the component's collider shortcut, so the object needs a collider or this call
        // throws.
        collider.enabled = enable;
        if(mTween != null)
        {
            mTween.enabled = enable;
        }


        if(enable)
        {
            mSprite.color = Color.white;
        }
        else
        {
            mSprite.color = Color.grey;
        }
    }
}
