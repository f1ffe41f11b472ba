/*
 * Turns keyboard state into menu navigation for the manager singleton by polling in LateUpdate.
 * Only one key is tracked at a time. From the idle state a configured key fires OnDown once, and
 * while it is held OnPressed repeats every 0.25 seconds. Up and down step between areas, left and
 * right go to the active area, enter confirms and back quits the application. Tracking ends only
 * when no key at all is held, which calls OnUp and OnClick and resets to idle.
 */
using UnityEngine;

public class GH_MiControlInput : MonoBehaviour
{
	//KeyCode.LeftArrow|RightArrow|UpArrow|DownArrow
	public int mKeyCodeLeft = (int)KeyCode.LeftArrow;
	/// <summary>
	/// Bindings are stored as ints and cast to KeyCode when polled, so each can be set to any
	/// KeyCode value.
	/// </summary>
	public int mKeyCodeRight= (int)KeyCode.RightArrow;
	public int mKeyCodeUp	= (int)KeyCode.UpArrow;
	public int mKeyCodeDown	= (int)KeyCode.DownArrow;
	public int mKeyCodeEnter= (int)KeyCode.Space;
	public int mKeyCodeBack	= (int)KeyCode.Backspace;
	
	protected int mCurrentKeyCode			= -1;
	protected emMiKey mCurrentMiKey 		= emMiKey.mk_default;
	protected emMiKeyState mState 			= emMiKeyState.mk_up;
	
	protected float mTimeDelta = 0;
	
	void Start () 
	{
	}
	
	void LateUpdate() 
	{
		// While any key stays down, even one that is not bound, the tracked key keeps counting as
		// held and keeps repeating.
		if(!Input.anyKey)
		{
			if(mState != emMiKeyState.mk_up)
			{
				OnUp(mCurrentMiKey);
				OnClick(mCurrentMiKey);
				mCurrentKeyCode = -1;
				mCurrentMiKey = emMiKey.mk_default;
				mState = emMiKeyState.mk_up;
				mTimeDelta = 0;
			}
		}
		
		if(mState == emMiKeyState.mk_up)
		{
			// Each check below runs even if an earlier one matched, so two keys pressed in the
			// same frame each fire OnDown, and the last of them becomes the tracked key.
			if(Input.GetKeyDown((KeyCode) mKeyCodeLeft))
			{
				mCurrentKeyCode = mKeyCodeLeft;
				mCurrentMiKey = emMiKey.mk_left;
				mState = emMiKeyState.mk_down;
				OnDown(emMiKey.mk_left);
			}
			if(Input.GetKeyDown((KeyCode) mKeyCodeRight))
			{
				mCurrentKeyCode = mKeyCodeRight;
				mCurrentMiKey = emMiKey.mk_right;
				mState = emMiKeyState.mk_down;
				OnDown(emMiKey.mk_right);
			}
			if(Input.GetKeyDown((KeyCode) mKeyCodeUp))
			{
				mCurrentKeyCode = mKeyCodeUp;
				mCurrentMiKey = emMiKey.mk_up;
				mState = emMiKeyState.mk_down;
				OnDown(emMiKey.mk_up);
			}
			if(Input.GetKeyDown((KeyCode) mKeyCodeDown))
			{
				mCurrentKeyCode = mKeyCodeDown;
				mCurrentMiKey = emMiKey.mk_down;
				mState = emMiKeyState.mk_down;
				OnDown(emMiKey.mk_down);
			}
			if(Input.GetKeyDown((KeyCode) mKeyCodeEnter))
			{
				mCurrentKeyCode = mKeyCodeEnter;
				mCurrentMiKey = emMiKey.mk_enter;
				mState = emMiKeyState.mk_down;
				OnDown(emMiKey.mk_enter);
			}
			if (Input.GetKeyDown((KeyCode)mKeyCodeBack))
			{
				mCurrentKeyCode = mKeyCodeBack;
				mCurrentMiKey = emMiKey.mk_back;
				mState = emMiKeyState.mk_down;
				OnDown(emMiKey.mk_back);
			}
		}
		
		if(mState == emMiKeyState.mk_down)
		{
			mTimeDelta += Time.deltaTime;
			
			// Example with 0.1 s frames: the total runs 0.1, 0.2, 0.3, which fires OnPressed on
			// the third frame and keeps 0.05, so repeats stay on a 0.25 s grid; the frame of the
			// press itself also counts.
			if(mTimeDelta >= 0.25f)
			{
				mTimeDelta = mTimeDelta - 0.25f;
				OnPressed(mCurrentMiKey);
			}
		}
	}
	
	public void OnClick(emMiKey miKey)
	{
	}
	public void OnDown(emMiKey miKey)
	{
		switch (miKey)
		{
		case emMiKey.mk_up:
			GH_MiControlManager._instance.PreArea();
			break;
		case emMiKey.mk_down:
			GH_MiControlManager._instance.NextArea();
			break;
		case emMiKey.mk_left:
			GH_MiControlManager._instance.mActiveLayer.mActiveArea.OnDownLeft();
			break;
		case emMiKey.mk_right:
			GH_MiControlManager._instance.mActiveLayer.mActiveArea.OnDownRight();
			break;
		case emMiKey.mk_enter:
			DoButtonClick();
			break;
		case emMiKey.mk_back:
			Application.Quit();
			break;
		default:
			break;
		}
	}
	public void OnPressed(emMiKey miKey)
	{
		// Enter and back have no case here, so holding them does not repeat.
		switch(miKey)
		{
			case emMiKey.mk_up:
				GH_MiControlManager._instance.PreArea();
				break;
			case emMiKey.mk_down:
				GH_MiControlManager._instance.NextArea();
				break;
			case emMiKey.mk_left:
				GH_MiControlManager._instance.mActiveLayer.mActiveArea.OnPressedLeft();
				break;
			case emMiKey.mk_right:
				GH_MiControlManager._instance.mActiveLayer.mActiveArea.OnPressedRight();
				break;
		}
	}
	public void OnUp(emMiKey miKey)
	{
	}
	
	protected void DoButtonClick()
	{
		if(GH_MiControlManager._instance.mActiveLayer == null || GH_MiControlManager._instance.mActiveLayer.mActiveArea == null)
		{
			return;
		}
		GH_MiControlManager._instance.mActiveLayer.mActiveArea.OnConfirm();
	}
}
