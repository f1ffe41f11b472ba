/*
 * Fades a UV-animated overlay by adding or subtracting frame time to mAlpha in Update and writing
 * it to mUIAni.a, so a full fade takes about one second. Show(true) activates the object and fades
 * from zero to one. Show(false) fades from the current alpha down to zero and then deactivates the
 * object; it is ignored while the object is inactive.
 */
using UnityEngine;

public class GH_SpeedUpEffect : MonoBehaviour {

    public GH_CBUVAnimation mUIAni;
    protected bool mEnable = false;
    protected bool mFlag = false;
    protected float mValue = 1.0f;
    protected float mAlpha = 1.0f;

    // Use this for initialization
    void Start () {
	
	}
	
    void Update() {
        if (!mEnable) {
            return;
        }

        if (mFlag) {
            mAlpha += Time.deltaTime;
            if (mAlpha >= 1.0f) {
                mAlpha = 1.0f;
                mEnable = false;
            }
        } else {
            mAlpha -= Time.deltaTime;    
            if (mAlpha <= 0.0f) {
                mAlpha = 0.0f;
                mEnable = false;
                gameObject.SetActive(false);
            }
        }

        mUIAni.a = mAlpha;
    }

    public void Show(bool flag) {
        mFlag = flag;

        if (flag) {
            gameObject.SetActive(true);
            mAlpha = 0.0f;
            mUIAni.a = mAlpha;
            mEnable = true;
        } else {
            if (gameObject.activeSelf) {
                mUIAni.a = mAlpha;
                mEnable = true;
            }
        }
    }
}
