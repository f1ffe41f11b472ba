/*
 * Plays a named sound on click, at most once every five seconds, and ignores clicks while the
 * linked scroll area is scrolling. Awake forwards the item's press and release to the scroll area,
 * so the map can still be dragged from this object.
 */
using UnityEngine;

public class GH_MapObjClick : MonoBehaviour
{
	public tk2dUIScrollableArea mDragMap;
	public tk2dUIItem mUIItem;
	public bool mPlayAudio;
	public string mAudioName = string.Empty;
	
	protected float mTimeDelta = 0;
	protected bool mPlaying = false;
	
	private void Awake()
	{
		if (mDragMap != null) {
			mUIItem.OnDown += mDragMap.BackgroundButtonDown;
			mUIItem.OnRelease += mDragMap.BackgroundButtonRelease;
		}
	}

	private void FixedUpdate()
	{
		if (mPlaying) {
			mTimeDelta += Time.fixedDeltaTime;
			if (mTimeDelta >= 5) {
				mPlaying = false;
				mTimeDelta = 0;
			}
		}
	}
	
	private void OnClick()
	{
		if (mDragMap != null && mDragMap.isScrolling) {
			return;
		}

		if (mPlayAudio && !mPlaying) {
			GH_AudioControl.instance.Play(mAudioName);
			mPlaying = true;
		}
	}
}
