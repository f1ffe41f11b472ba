/*
 * Shows a preview of the next drop object type. DoMove, when flag is true, switches the icon
 * sprite and face animation to that type's definition; it then always restarts the position tween.
 * Awake stores the most recently woken instance in the static field.
 */
using UnityEngine;

public class GH_NextTypePreview : MonoBehaviour {
    public GH_TweenPosition mTweenPosition;
    public tk2dSprite mIcon;
    public tk2dSpriteAnimator mFaceAni;
    protected float mNextDelta = 0.0f;
    protected bool mEnableDown;
    protected bool mDir = true;

    public static GH_NextTypePreview instance = null;

	void Awake() {
        instance = this;
	}

	void Update () {
	
	}

    public void DoMove(bool flag, emDropObjecType objType) {
        if (flag) {
            GH_ObjDefine define = GH_DropObject.GetObjDefine(objType);
            mIcon.SetSprite(define.mBaseRes);  
            mFaceAni.Play (define.mNormalRes);
        }
        
        mTweenPosition.Reset ();
        mTweenPosition.Play (true);
        mTweenPosition.enabled = true;
    }

    void OnTarget() {
    }
}
