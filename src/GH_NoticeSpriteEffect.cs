/*
 * Pulses a sprite's scale between mBeginScale and mEndScale. In loop mode it grows and shrinks
 * forever. In once mode it grows while fading in, shrinks back and holds for mShowTime; then, if
 * mHide is set, it fades out over mEndTime and deactivates. Reset restores the start scale, full
 * alpha and all timers so the effect can replay.
 */
using UnityEngine;

public class GH_NoticeSpriteEffect : MonoBehaviour 
{
	public enum emBlastType
	{
		bt_once,
		bt_loop,
	}
	
	public tk2dSprite mTK2DSprite;
	public float mInitScale = 0.5f;
	public float mBeginScale = 1f;
	public float mEndScale = 2f;
	public float mScaleTime = 1f;
	public float mEndTime = 1f;
	public float mShowTime = 1f;
	public emBlastType mType = emBlastType.bt_loop;
	public bool mHide = true;
	public Color color = Color.white;

	protected float mEndDeltaTime = 0;
	protected float mShowDeltaTime = 0;
	
	protected bool mEnd = false;
	protected Transform mTransTemp;
	
	protected bool mScaleFlag = true;
	
	protected Vector3 mNGUILocalScale = Vector3.one;
	
	// Use this for initialization
	void Awake()
	{
		mTransTemp = transform;
	}
	
	public void Reset()
	{
		mTransTemp.localScale = new Vector3(mInitScale, mInitScale, 1f);
		mEnd = false;
		mScaleFlag = true;
		mEndDeltaTime = 0;
		mShowDeltaTime = 0;
		
		if (mTK2DSprite != null) {
			mTK2DSprite.color = new Color(color.r, color.g, color.b, 1f);
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		// Nothing animates unless the end scale is larger than the begin scale.
		if (mEndScale <= mBeginScale) {
			return;
		}
		
		// Each frame's step covers the full range in half of mScaleTime. With begin 1, end 2 and
		// mScaleTime 1, the step is 2 per second, so one growth pass from 1 to 2 takes 0.5 s.
		float scale = (mEndScale - mBeginScale) / mScaleTime * Time.deltaTime * 2;
		switch (mType) {
			case emBlastType.bt_once:
				if (!mEnd) {
					if (mScaleFlag) {
						scale = mTransTemp.localScale.x + scale;	
						mTransTemp.localScale = new Vector3(scale, scale, 1f);
						
						if (scale >= mEndScale) {
							scale = mEndScale;
							mScaleFlag = false;
						}
						
						if (mTK2DSprite != null) {
							// Alpha works out to scale / mEndScale: at scale 1 with an end of 2,
							// the sprite is half transparent.
							mTK2DSprite.color = new Color(color.r, color.g, color.b, (1f - (mEndScale - scale) / mEndScale));
						}
					} else {
						scale = mTransTemp.localScale.x - scale;	
						mTransTemp.localScale = new Vector3(scale, scale, 1f);
						
						if (scale <= mBeginScale) {
							mEnd = true;
							mScaleFlag = true;
						}
					}
				} else {
					// The hold and fade timers only run once the shrink has reached mBeginScale.
					if (mShowDeltaTime < mShowTime) {
						mShowDeltaTime += Time.deltaTime;
					} else if (mHide) {
						mEndDeltaTime += Time.deltaTime;
						if (mEndDeltaTime >= mEndTime) {
							gameObject.SetActive(false);
						} else {
							if (mTK2DSprite != null) {
								mTK2DSprite.color = new Color(color.r, color.g, color.b, 1f - (mEndDeltaTime / mEndTime));
							}
		                }
					}
				}			
				break;
			case emBlastType.bt_loop:
				if (mScaleFlag) {
					scale = mTransTemp.localScale.x + scale;	
					mTransTemp.localScale = new Vector3(scale, scale, 1f);
					
					if (scale >= mEndScale) {
						mScaleFlag = false;
					}
				} else {
					scale = mTransTemp.localScale.x - scale;	
					mTransTemp.localScale = new Vector3(scale, scale, 1f);
					
					if (scale <= mBeginScale) {
						mScaleFlag = true;
					}
				}		
				break;
			default:
				return ;
		}
	}
}
