/*
 * Represents one piece on the drop board: its kind, skill, protection layers and the animations
 * for falling, idle faces, rotation and bubbles, with results reported to the stage driver.
 * SetInfo sets sprites, face animation, skill light, protection mask and collider from the
 * definition looked up by type; OnTarget and DisableFearFace re-run it to restore the normal look.
 * Drop tweens the object from mCurrentTile to mTargetTile and, when a finished callback is asked
 * for, raises the static mDropCount; OnFallEnd or OnJellyOut lowers it and fires mDropEndDelegate
 * once it reaches zero. Hide raises the static mScaleCount, which OnScaleOut lowers before asking
 * the driver to refill empty tiles.
 */
using System;
using System.Linq;
using UnityEngine;

public class GH_DropObject : MonoBehaviour
{
	/// <summary>
	/// Signature of the static mDropEndDelegate hook, called when the last counted drop has ended.
	/// </summary>
	public delegate void DropEndDelegate();
	
	public GH_TweenPosition mTweenerPosition;
	public GH_DropTile mTile;
	public GH_DropSkillInfo mSkillInfo;
	public tk2dSprite mIcon;
	public tk2dSpriteAnimator mFaceAni;
	public tk2dSpriteAnimator mSkillLight;
	public tk2dSprite mProtectLayerAnimator;
	public bool mFirstDrop = false;
	public emDropObjecType mType;

	/// <summary>
	/// Protection layers left; mask sprite 1, 2 or 3 is chosen from it, and any value above 3 shows
	/// the third. While it is above zero, FixedUpdate skips the idle face timer.
	/// </summary>
	protected int mProtectLayer;

	public GH_DropObjectFallEffect mFallEffect;
	public GH_DropObjectJellyEffect mJellyEffect;
	public GH_DropObjectJumpEffect mJumpEffect;
	public GH_DropObjectHideEffect mHideEffect;
	public GameObject mScaleOutEffect;
	public GameObject mScaleInEffect;
	public GameObject mFlyTargetEffect;
	public GH_TweenScale mShakeEffect;
	public GH_TweenScale mSkillTriggerEffect;

	public BoxCollider mBoxCollider;
	public tk2dSprite mHoverMark;

	/// <summary>
	/// When true, OnTargetWithNoEffect ends the landing by calling EatedHide, which clears it
	/// again.
	/// </summary>
	public bool mToEnd;

	public GH_TweenAlpha mAlphaOut;

	/// <summary>
	/// Shared by every drop object: drops started with a finished callback that have not ended yet.
	/// When OnFallEnd or OnJellyOut brings it to zero or below, mDropEndDelegate fires.
	/// </summary>
	public static int mDropCount = 0;
	
	/// <summary>
	/// Hook fired when mDropCount falls to zero or below; while null, nobody is notified.
	/// </summary>
	public static DropEndDelegate mDropEndDelegate;

	/// <summary>
	/// Filled in Awake from the components on mScaleInEffect; DoScaleIn sets every entry the same
	/// way.
	/// </summary>
	protected GH_TweenScale[] mTweenerScaleIn;
	protected GH_TweenScale[] mTweenerAction;
	protected GH_TweenScale[] mTweenerScaleOut;
	protected GH_TweenPosition mTweenerFlyTarget;

	/// <summary>
	/// Seconds of tween per tile of distance in Drop; with 0.5, a fall of 3 tiles lasts 1.5
	/// seconds.
	/// </summary>
	public static float mSpeedScale = 0.5f;
	protected bool mEnableRandomFace = false;
	/// <summary>
	/// Countdown in seconds to the next idle face. Awake starts it between 1 and 15; later it
	/// restarts between 2 and 3 for skill objects, or between 5 and 15 for plain ones.
	/// </summary>
	protected float mRandomDeltaTime;
	
	protected bool mEnableChangeFace = false;
	protected float mChangeFaceTimeDelta = 0.0f;
	
	public int mID = -1;
	public int mSkillSerialNumber = -1;
	/// <summary>
	/// Grid coordinates, (-1,-1) until set; Drop does nothing while current and target are equal.
	/// </summary>
	public Vector2 mCurrentTile = new Vector2(-1,-1);
	public Vector2 mTargetTile = new Vector2(-1,-1);
	public emSkillType mSkillType = emSkillType.st_default;
	
	/// <summary>
	/// True while this object holds one unit of mDropCount, so that unit is released only once, by
	/// whichever of OnFallEnd, OnJellyOut or Hide runs first.
	/// </summary>
	protected bool mDropCountFlag = false;
	
	/// <summary>
	/// Phase of the sine swing in radians; AutoRotate advances it by 20 per second.
	/// </summary>
	protected float mRotateTimeDelta = 0.0f;
	
	protected bool mRotateRun = false;
	
	protected bool mIsDangerous = false;
	public bool mStarSelectFlag = false;
	
	/// <summary>
	/// While true, FixedUpdate returns after the bubble timer, which pauses rotation and idle
	/// faces.
	/// </summary>
	protected bool mJumpState = false;
	
	protected bool mBubbleFlag = false;
	/// <summary>
	/// Starts at 5, so the first bubble comes 5 seconds after SetInfo and each later one 10 seconds
	/// after the previous.
	/// </summary>
	protected float mBubbleTimeDelta = 5.0f;
	
	protected string mFaceAniName = String.Empty;
	/// <summary>
	/// Set for row-clear skill objects so that their face animation starts only when AutoRotate
	/// ends a swing.
	/// </summary>
	protected bool mPlayFaceAni = false;
	
	protected float mRotateSwings;
	
	protected Transform mTransTemp;
	
	protected tk2dUIItem uiItem;
	protected bool mClickAble = true;
	protected bool mClickFlag = false;
	
	/// <summary>
	/// Shared count of objects under the pointer; OnHoverOut restores ShowNext only when it comes
	/// back to zero.
	/// </summary>
	public static int mHoverCount = 0;
	
	/// <summary>
	/// Shared count of Hide calls whose scale-out has not finished yet.
	/// </summary>
	public static int mScaleCount = 0;
	
	/// <summary>
	/// Shared flag: once set, OnDangerous sends no further notice to the driver.
	/// </summary>
	public static bool mIsNotify = false;
	
	/// <summary>
	/// Caches the transform and the tweeners before any use. The three effect objects must be
	/// assigned, because their components are read directly; hover handlers are attached only when
	/// a tk2dUIItem sits on this object.
	/// </summary>
	void Awake()
	{
		mTransTemp = transform;
		mTweenerScaleOut = mScaleOutEffect.GetComponents<GH_TweenScale>();
		mTweenerScaleIn = mScaleInEffect.GetComponents<GH_TweenScale>();
		mTweenerFlyTarget = mFlyTargetEffect.GetComponent<GH_TweenPosition>();
		mRandomDeltaTime = UnityEngine.Random.Range(1.0f,15.0f);
		
		uiItem = GetComponent<tk2dUIItem>();
		if(uiItem != null)
		{
			uiItem.OnHoverOver += OnHover;
			uiItem.OnHoverOut += OnHoverOut;
		}
	}
	
	void OnRandomFace(tk2dSpriteAnimator ani, tk2dSpriteAnimationClip clip, int val)
	{
	}
	
	/// <summary>
	/// Takes a free object from the up/down bubble pool and shows it with a fixed offset and this
	/// object as owner; balloons pass flag 1, everything else passes 2.
	/// </summary>
	void LuanchBubble(int flag)
	{
		GH_GameObjectAllocater mAllocater = null;
		GH_GameObjectManager.Instance().GetAllocater(GH_AllocaterName.UpDownBubble,ref mAllocater);
		GameObject objBubbleTemp = null;
		mAllocater.GetFree(ref objBubbleTemp);
		Vector3 pos = new Vector3(15.0f,40.0f,-5.0f);
		objBubbleTemp.GetComponent<GH_Bubble>().ShowBubble(this,pos,flag);
	}

	/// <summary>
	/// The order matters: the bubble timer runs even while jumping; the jump state stops rotation
	/// and idle faces; protection layers or a disabled random face stop only the face timer.
	/// </summary>
	void FixedUpdate()
	{
		if(mBubbleFlag)
		{
			mBubbleTimeDelta += Time.fixedDeltaTime;
			
			if(mBubbleTimeDelta >= 10.0f)
			{
				mBubbleTimeDelta = 0.0f;
				if(mType == emDropObjecType.dot_target_balloon)
				{
					LuanchBubble(1);
				}
				else
				{
					LuanchBubble(2);
				}
			}
		}
		
		if(mJumpState)
		{
			return;
		}
		
		AutoRotate();
		if(!mEnableRandomFace || mProtectLayer > 0)
		{
			return;
		}
		
		mRandomDeltaTime -= Time.fixedDeltaTime;
		if(mRandomDeltaTime <= 0.0f)
		{
			if(mSkillType != emSkillType.st_default)
			{
				mRandomDeltaTime = UnityEngine.Random.Range(2.0f,3.0f);
			}
			else
			{
				mRandomDeltaTime = UnityEngine.Random.Range(5.0f,15.0f);
			}
			
			mEnableChangeFace = true;
			mChangeFaceTimeDelta = 0.0f;
			// A roll of 0 out of 0–3 gives a plain object a 1-in-4 chance to play its "_1" face
			// with a shake; the other rolls play the base face.
			int val = UnityEngine.Random.Range(0,4);
			if(val == 0 && mSkillType == emSkillType.st_default)
			{
				mFaceAni.Play(mFaceAniName + "_1");
				DoShakeEffect();
			}
			else if(mSkillType == emSkillType.st_bomb_star)
			{
				mPlayFaceAni = true;
			}
			else
			{
				mFaceAni.Play(mFaceAniName);
			}
			
			// Runs on every expiry, but only the three skill types launch a tip; plain objects
			// show nothing.
			ShowSkillTip();
		}
	}
	
	void ShowSkillTip()
	{
		// The tip appears half a tile above the object's world position.
		Vector3 pos = transform.position;
		pos.y += GH_DropTilesBox.TILE_SIZE.y * 0.5f;
		switch(mSkillType)
		{
		case emSkillType.st_bomb:
			GH_GameStageDropDriver.instance.LuanchAnimation(pos,"tip_bomb",-20.0f,true);
			break;
		case emSkillType.st_bomb_star:
			GH_GameStageDropDriver.instance.LuanchAnimation(pos,"tip_clear",-20.0f,true);
			break;
		case emSkillType.st_star:
			GH_GameStageDropDriver.instance.LuanchAnimation(pos,"tip_leaf",-20.0f,true);
			break;
		default:
			break;
		}
	}
	
	void AutoRotate()
	{
		if(mRotateRun)
		{
			mRotateTimeDelta += Time.deltaTime * 20.0f;
			// The sine swing loses amplitude linearly and stops after mRotateSwings half-periods:
			// with the default 10 and 20 radians per second, it lasts about 1.57 seconds.
			if(mRotateTimeDelta >= Mathf.PI * mRotateSwings)
			{
				mRotateTimeDelta = Mathf.PI * mRotateSwings;
				mRotateRun = false;
				mRotateTimeDelta = 0.0f;
				if(mPlayFaceAni)
				{
					mPlayFaceAni = false;
					mFaceAni.Play(mFaceAniName);
				}
			}
			
			// The factor falls linearly from 1 to 0, so the 20-degree tilt fades. On the final
			// frame the phase has already been reset to 0, which gives factor 1 and sin(0) = 0 and
			// leaves the object upright.
			float factor = 1.0f - (mRotateTimeDelta / (Mathf.PI * mRotateSwings));
			mTransTemp.localRotation = Quaternion.AngleAxis(20.0f * Mathf.Sin(mRotateTimeDelta) * factor,Vector3.forward);
		}
	}
	
	/// <summary>
	/// Does not reset the phase, so a call during a swing keeps the current angle and changes only
	/// where the swing ends.
	/// </summary>
	public void DoRotate(float swings=10.0f)
	{
		mRotateSwings = swings;
		mRotateRun = true;
	}
	
	/// <summary>
	/// Only balloons are removed, and not once the stage failure flag is set; the tile is emptied
	/// before the object is deactivated.
	/// </summary>
	public void DoBalloonHide()
	{
		if(mType != emDropObjecType.dot_target_balloon || GH_GameStageDropDriver.mOnFailedFlag)
		{
			return;
		}
		mTile.DoEmpty();
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Same removal as DoBalloonHide, for jacks only and without the failure check.
	/// </summary>
	public void DoJackHide()
	{
		if(mType != emDropObjecType.dot_target_jack)
		{
			return;
		}
		mTile.DoEmpty();
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Both jump variants set mJumpState, which pauses rotation and idle faces in FixedUpdate until
	/// StopJump runs.
	/// </summary>
	public void DoJump()
	{
		mJumpEffect.DoJumpEffect();
		mJumpState = true;
	}
	
	public void DoJumpIM()
	{
		mJumpEffect.DoJumpEffectIM();
		mJumpState = true;
	}
	
	public void StopJump()
	{
		mJumpEffect.StopJumpEffect();
		mJumpState = false;
	}

	/// <summary>
	/// Each scale-in tweener gets the same from and to on x and y, with z kept at 1, and is reset
	/// first so a repeat starts from the beginning. The defaults grow the object from 0 to full
	/// size in 0.75 seconds.
	/// </summary>
	public void DoScaleIn(float from = 0.0f, float to = 1.0f, float dur = 0.75f)
	{
		for(int i=0,max=mTweenerScaleIn.Length;i<max;i++)
		{
			mTweenerScaleIn[i].from = new Vector3(from,from,1.0f);
			mTweenerScaleIn[i].to = new Vector3(to,to,1.0f);
			mTweenerScaleIn[i].duration = dur;
			mTweenerScaleIn[i].Reset();
			mTweenerScaleIn[i].enabled = true;
			mTweenerScaleIn[i].Play(true);
		}
	}
	
	/// <summary>
	/// Deactivates the object, empties its tile if it has one, and launches the dead-object effect
	/// 0.4 tile above it with its normal target type; types without a mapping pass dtst_count.
	/// </summary>
	public void EatedHide()
	{
		mToEnd = false;
		gameObject.SetActive(false);
		if(mTile != null)
		{
			mTile.DoEmpty();
		}
		
		Vector3 pos = transform.position;
		pos.y += GH_DropTilesBox.TILE_SIZE.y * 0.4f;
		GH_GameStageDropDriver.instance.LuanchDeadObj(pos,(int)GetTargetNormalType());
	}
	
	/// <summary>
	/// A counted drop still pending gives back its unit of mDropCount here. mScaleCount rises and
	/// is balanced later in OnScaleOut. With fly, the object moves toward the fixed local point
	/// (-400, 100, -5); otherwise it fades out after delay over delta seconds. Jumping stops in
	/// both cases.
	/// </summary>
	public void Hide(float delay=0.0f, float delta = 0.25f, bool fly=false)
	{
		mStarSelectFlag = false;
		if(mDropCountFlag)
		{
			mDropCount --;
			Debug.LogError("check it. droping...");
			mDropCountFlag = false;
		}
		
		mScaleCount ++;
		
		if(fly)
		{
			mTweenerFlyTarget.from = mTransTemp.localPosition;
			mTweenerFlyTarget.to = new Vector3(-400.0f,100.0f,-5.0f);
			mTweenerFlyTarget.Reset();
			mTweenerFlyTarget.enabled = true;
			mTweenerFlyTarget.Play(true);
		}
		else
		{
			mAlphaOut.Reset();
			mAlphaOut.delay = delay;
			mAlphaOut.duration = delta;
			mAlphaOut.enabled = true;
			mAlphaOut.Play(true);
		}
		StopJump();
		
		if(mHideEffect != null)
		{
			mHideEffect.Run();
		}
	}
	
	/// <summary>
	/// Returns false, changing nothing, when there is no icon or no definition for type. The skill
	/// type picks both the face sprite name and the skill light clip; mType and mSkillType are
	/// stored only after the sprites are set.
	/// </summary>
	public bool SetInfo(emDropObjecType type, emSkillType sType, int protectLayer = 0, bool resetColor = true)
	{
		if(mIcon == null)
		{
			return false;
		}
		
		string sprName = String.Empty;
		GH_ObjDefine mImageDefine = null;
		mImageDefine = GetObjDefine(type);
		if(mImageDefine == null)
		{
			return false;
		}
		// Only type values 1000 to 1009 get idle faces; for example 1005 enables them and 1010
		// does not.
		if((int)type >= 1000 && (int)type <= 1009)
		{
			mEnableRandomFace = true;
		}
		else
		{
			mEnableRandomFace = false;
		}
		
		mFaceAni.gameObject.SetActive(mEnableRandomFace);
		
		switch(sType)
		{
		case emSkillType.st_bomb:
			sprName = mImageDefine.mBombRes;
			mSkillLight.gameObject.SetActive(true);
			mSkillLight.Play(mImageDefine.mBombLightRes);
			if(mEnableRandomFace)
			{
				mFaceAni.Play(sprName);
			}
			break;
		case emSkillType.st_star:
			sprName = mImageDefine.mStarRes;
			mSkillLight.gameObject.SetActive(true);
			mSkillLight.Play(mImageDefine.mStarLightRes);
			if(mEnableRandomFace)
			{
				mFaceAni.Play(sprName);
			}
			break;
		case emSkillType.st_bomb_star:
			sprName = mImageDefine.mRowClearRes;
			mSkillLight.gameObject.SetActive(true);
			mSkillLight.Play(mImageDefine.mRowClearLightRes);
			if(mEnableRandomFace)
			{
				mFaceAni.Play(sprName);
			}
			break;
		default:
			sprName = mImageDefine.mNormalRes;
			mSkillLight.gameObject.SetActive(false);
			if(mEnableRandomFace)
			{
				mFaceAni.Play(sprName);
			}
			break;
		}
		
		// OnRandomFace is added only when the event has no handlers, so repeated SetInfo calls do
		// not subscribe it again.
		if(mFaceAni.AnimationEventTriggered == null)
		{
			mFaceAni.AnimationEventTriggered += OnRandomFace;
		}
		
		mFaceAniName = sprName;
		// Balloons and jacks start the bubble timer at 5; other types stop bubbles.
		if(type == emDropObjecType.dot_target_balloon || type == emDropObjecType.dot_target_jack)
		{
			mBubbleFlag = true;
			mBubbleTimeDelta = 5.0f;
		}
		else
		{
			mBubbleFlag = false;
		}
		
		mIcon.SetSprite(mImageDefine.mBaseRes);
		// The hover mark uses the base sprite name with "_mask" appended.
		mHoverMark.SetSprite(mImageDefine.mBaseRes + "_mask");
		
		// With resetColor false, the current tints of all four sprites are kept.
		if(resetColor)
		{
			mIcon.color = Color.white;
			mFaceAni.Sprite.color = Color.white;
			mProtectLayerAnimator.color = Color.white;
			mSkillLight.Sprite.color = Color.white;
		}
		
		mSkillType = sType;
		mType = type;
		
		if(mSkillType != emSkillType.st_default)
		{
			mRandomDeltaTime = UnityEngine.Random.Range(2.0f,3.0f);
		}

		// Tests the stored count, not the argument, so a negative stored value leaves layer and
		// mask as they are. Otherwise an argument of 0 or less stores 0 and hides the mask, and an
		// argument of 2 shows mask_layer_2.
		if(mProtectLayer >= 0)
		{
			mProtectLayer = protectLayer;
			if(mProtectLayer > 0)
			{
				mProtectLayerAnimator.gameObject.SetActive(true);
				
				if(mProtectLayer > 2)
				{
					mProtectLayerAnimator.SetSprite("mask_layer_3");
				}
				else if(mProtectLayer > 1)
				{
					mProtectLayerAnimator.SetSprite("mask_layer_2");
				}
				else if(mProtectLayer > 0)
				{
					mProtectLayerAnimator.SetSprite("mask_layer_1");
				}
			}
			else
			{
				mProtectLayer = 0;
				mProtectLayerAnimator.gameObject.SetActive(false);
			}
		}
		
		// Only skill objects placed on a tile get an active collider.
		if(mBoxCollider != null)
		{
			if(mSkillType != emSkillType.st_default && mTile != null)
			{
				mBoxCollider.enabled = true;
			}
			else
			{
				mBoxCollider.enabled = false;
			}
		}
		
		return true;
	}
	
	/// <summary>
	/// Does nothing when the object is already on its target. setToTarget snaps local x and y to
	/// the target cell, keeping z, with no tween and no counting. Otherwise a cell's position is
	/// tile times TILE_SIZE plus BOX_OFFSET, and clicks stay blocked until a landing callback turns
	/// them back on.
	/// </summary>
	public void Drop(bool enableFinishedCall, bool anim = true, bool setToTarget = false)
	{
		if(mCurrentTile == mTargetTile)
		{
			return;
		}
		
		if(setToTarget)
		{
			Vector3 pos = transform.localPosition;
			Vector2 target = new Vector2(mTargetTile.x * GH_DropTilesBox.TILE_SIZE.x,mTargetTile.y * GH_DropTilesBox.TILE_SIZE.y) + GH_DropTilesBox.BOX_OFFSET;
			pos.x = target.x;
			pos.y = target.y;
			transform.localPosition = pos;
		}
		else
		{
			mClickAble = false;
			mTweenerPosition.from = new Vector2(mCurrentTile.x * GH_DropTilesBox.TILE_SIZE.x,mCurrentTile.y * GH_DropTilesBox.TILE_SIZE.y) + GH_DropTilesBox.BOX_OFFSET;
			mTweenerPosition.to = new Vector2(mTargetTile.x * GH_DropTilesBox.TILE_SIZE.x,mTargetTile.y * GH_DropTilesBox.TILE_SIZE.y) + GH_DropTilesBox.BOX_OFFSET;
			// Duration is the tile distance times mSpeedScale; from (2,5) to (2,1) gives 4 × 0.5 =
			// 2 seconds.
			mTweenerPosition.duration = Vector2.Distance(mCurrentTile,mTargetTile) * mSpeedScale;
			mTweenerPosition.Reset();
			mTweenerPosition.Play(true);
			
			mTweenerPosition.enabled = true;

			// Animated drops get OnTarget only when a finished callback is asked for; otherwise
			// the tweener keeps whatever callback it had. Drops without animation always get
			// OnTargetWithNoEffect.
			if(anim)
			{
				if(enableFinishedCall)
				{
					mTweenerPosition.callWhenFinished = "OnTarget";
				}
			}
			else
			{
				mTweenerPosition.callWhenFinished = "OnTargetWithNoEffect";
			}
			
			// Counting depends only on enableFinishedCall, whatever anim is.
			if(enableFinishedCall)
			{
				mDropCountFlag = true;
				mDropCount ++;
			}
		}
	}
	
	/// <summary>
	/// Returns false only when no layer is left. Otherwise it removes val layers and returns true;
	/// for example 3 minus 1 leaves 2 and shows mask_layer_2, while 3 minus 5 goes to 0 and hides
	/// the mask.
	/// </summary>
	public bool ReduceProtectLayer(int val)
	{
		if(mProtectLayer == 0)
		{
			return false;
		}
		
		if(mProtectLayer - val <= 0)
		{
			mProtectLayerAnimator.gameObject.SetActive(false);
			mProtectLayer = 0;
			return true;
		}
		else
		{
			mProtectLayer -= val;
			
			if(mProtectLayer > 2)
			{
				mProtectLayerAnimator.SetSprite("mask_layer_3");
			}
			else if(mProtectLayer > 1)
			{
				mProtectLayerAnimator.SetSprite("mask_layer_2");
			}
			else if(mProtectLayer > 0)
			{
				mProtectLayerAnimator.SetSprite("mask_layer_1");
			}
			return true;
		}
	}
	
	/// <summary>
	/// Clears every layer at once and hides the mask, whatever the current count.
	/// </summary>
	public bool ClearProtectLayer()
	{
		mProtectLayer = 0;
		mProtectLayerAnimator.gameObject.SetActive(false);
		return true;
	}
	
	/// <summary>
	/// Maps a skill type together with tile types 0–3 to the matching combined target; any other
	/// pair returns dtst_count.
	/// </summary>
	public emDropTargetType GetTargetSkillType()
	{
		emDropTargetType targetSkillType = emDropTargetType.dtst_count;
		
		switch(mSkillType)
		{
		case emSkillType.st_bomb:
			switch(mType)
			{
			case emDropObjecType.dot_tile_0:
				targetSkillType = emDropTargetType.dtst_bomb_fanqie;
				break;
			case emDropObjecType.dot_tile_1:
				targetSkillType = emDropTargetType.dtst_bomb_tudou;
				break;
			case emDropObjecType.dot_tile_2:
				targetSkillType = emDropTargetType.dtst_bomb_qingjiao;
				break;
			case emDropObjecType.dot_tile_3:
				targetSkillType = emDropTargetType.dtst_bomb_suan;
				break;
			}
			break;
		case emSkillType.st_star:
			switch(mType)
			{
			case emDropObjecType.dot_tile_0:
				targetSkillType = emDropTargetType.dtst_star_fanqie;
				break;
			case emDropObjecType.dot_tile_1:
				targetSkillType = emDropTargetType.dtst_star_tudou;
				break;
			case emDropObjecType.dot_tile_2:
				targetSkillType = emDropTargetType.dtst_star_qingjiao;
				break;
			case emDropObjecType.dot_tile_3:
				targetSkillType = emDropTargetType.dtst_star_suan;
				break;
			}
			break;
		case emSkillType.st_bomb_star:
			switch(mType)
			{
			case emDropObjecType.dot_tile_0:
				targetSkillType = emDropTargetType.dtst_starbomb_fanqie;
				break;
			case emDropObjecType.dot_tile_1:
				targetSkillType = emDropTargetType.dtst_starbomb_tudou;
				break;
			case emDropObjecType.dot_tile_2:
				targetSkillType = emDropTargetType.dtst_starbomb_qingjiao;
				break;
			case emDropObjecType.dot_tile_3:
				targetSkillType = emDropTargetType.dtst_starbomb_suan;
				break;
			}
			break;
		default:
			break;
		}
		
		return targetSkillType;
	}
	
	/// <summary>
	/// Maps the four tile types, balloon and jack to their plain target; any other type returns
	/// dtst_count.
	/// </summary>
	public emDropTargetType GetTargetNormalType()
	{
		emDropTargetType targetNormalType = emDropTargetType.dtst_count;
		switch(mType)
		{
		case emDropObjecType.dot_tile_0:
			targetNormalType = emDropTargetType.dtst_fanqie;
			break;
		case emDropObjecType.dot_tile_1:
			targetNormalType = emDropTargetType.dtst_tudou;
			break;
		case emDropObjecType.dot_tile_2:
			targetNormalType = emDropTargetType.dtst_qingjiao;
			break;
		case emDropObjecType.dot_tile_3:
			targetNormalType = emDropTargetType.dtst_suan;
			break;
		case emDropObjecType.dot_target_balloon:
			targetNormalType = emDropTargetType.dtst_balloon;
			break;
		case emDropObjecType.dot_target_jack:
			targetNormalType = emDropTargetType.dtst_jack;
			break;
		}
		
		return targetNormalType;
	}
	
	/// <summary>
	/// Re-runs SetInfo with the current values, which turns idle faces back on for eligible types
	/// and resets colours, since resetColor defaults to true.
	/// </summary>
	public void DisableFearFace()
	{
		SetInfo(mType,mSkillType,mProtectLayer);
	}
	
	/// <summary>
	/// Sends the notice only while mIsNotify is false and the driver's nextAddRow is 2 or less,
	/// then sets the flag.
	/// </summary>
	public void OnDangerous()
	{
		if(mIsNotify || GH_GameStageDropDriver.instance.nextAddRow > 2)
		{
			return;
		}
		
		GH_GameStageDropDriver.instance.OnDangerous();
		mIsNotify = true;
	}
	
	/// <summary>
	/// Landing callback for animated counted drops. It turns clicks back on and runs the fall
	/// effect. On a dangerous tile, unless the level has ended, an object with idle faces switches
	/// to its fear face, loses idle faces and notifies danger; otherwise SetInfo restores the
	/// normal look.
	/// </summary>
	public void OnTarget()
	{
		mClickAble = true;
		mFallEffect.Run();
		
		if(mTile != null)
		{
			if(mTile.moveable != null)
			{
				mTile.moveable.UpdatePosition();
				mTile.moveable.mEnableFollow = false;
			}
			
			if(mTile.IsDangerous() && !GH_GameStageDropDriver.instance.levelEnd)
			{
				
				GH_ObjDefine mImageDefine = null;
				mImageDefine = GetObjDefine(mType);
				if(mEnableRandomFace && mImageDefine != null)
				{
					mFaceAni.Play(mImageDefine.mFearRes);
					mEnableRandomFace = false;
					mIsDangerous = true;
					OnDangerous();
				}
			}
			else
			{
				SetInfo(mType,mSkillType,mProtectLayer);
				mIsDangerous = false;
			}
		}
	}
	
	/// <summary>
	/// Landing callback for drops without animation. A balloon on a top tile disappears. On a
	/// dangerous tile the danger flag and notice are set even for objects without idle faces. A
	/// pending mToEnd then removes the object through EatedHide.
	/// </summary>
	public void OnTargetWithNoEffect()
	{
		mClickAble = true;
		
		if(mType == emDropObjecType.dot_target_balloon && mTile != null && mTile.IsTop())
		{
			DoBalloonHide();
		}
		
		if(mTile != null && mTile.IsDangerous())
		{
			GH_ObjDefine mImageDefine = null;
			mImageDefine = GetObjDefine(mType);
			if(mEnableRandomFace && mImageDefine != null)
			{
				mFaceAni.Play(mImageDefine.mFearRes);
				mEnableRandomFace = false;
			}
			mIsDangerous = true;
			OnDangerous();
		}
		else
		{
			mIsDangerous = false;
		}
		
		if(mToEnd)
		{
			EatedHide();
		}
	}
	
	/// <summary>
	/// Ignored while dropping or while the driver blocks skill clicks. On a tile, it focuses that
	/// tile and fires item 8000; mClickFlag stops the next hover-out from restoring ShowNext.
	/// </summary>
	void OnClick()
	{
		if(!mClickAble)
		{
			return;
		}
		
		if(!GH_GameStageDropDriver.instance.IsSkillClickAble())
		{
			return;
		}
		
		if(mTile != null)
		{
			int number = GH_GameStageDropDriver.instance.MarkSerialNumber;
			
			GH_DropSceneTileObject.mFocusTile = mTile;
			GH_DropSkillClick.mLastSkillID = 8000;
			GH_DropSkillClick.FireSkillItem(8000);
			mClickFlag = true;
			
			GH_GameStageDropDriver.instance.ShowNext(false);
		}
	}
	
	/// <summary>
	/// Ignored while the driver is triggering. Otherwise it counts the hover, hides the next
	/// preview, shows this object's hover mark and stops every tile mark effect.
	/// </summary>
	void OnHover()
	{
		if(GH_GameStageDropDriver.mIsTriggering)
		{
			return;
		}
		
		mHoverCount ++;
		
		GH_GameStageDropDriver.instance.ShowNext(false);
		if(mHoverMark != null)
		{
			mHoverMark.gameObject.SetActive(true);
		}
		
		GH_DropTile.StopAllMarkEffect();
	}
	
	void OnHoverOut()
	{
		if(GH_GameStageDropDriver.mIsTriggering)
		{
			return;
		}
		
		mHoverCount --;
		if(mHoverMark)
		{
			mHoverMark.gameObject.SetActive(false);
		}
		if(mHoverCount > 0)
		{
			return;
		}
		// Clamped to 0, so extra hover-outs cannot leave a negative count for the next hover.
		mHoverCount = 0;
		if(!mClickFlag)
		{
			GH_GameStageDropDriver.instance.ShowNext();
		}
		mClickFlag = false;
	}
	
	/// <summary>
	/// Hands this object's skill info to the driver to run.
	/// </summary>
	public void OnSkillTrigger()
	{
		GH_GameStageDropDriver.instance.DoSkill(mSkillInfo);
	}
	
	/// <summary>
	/// Restarts the skill trigger scale tween from the beginning; DoShakeEffect below does the same
	/// with the shake tween.
	/// </summary>
	public void DoSkillTrigger()
	{
		mSkillTriggerEffect.Reset();
		mSkillTriggerEffect.Play(true);
		mSkillTriggerEffect.enabled = true;
	}
	
	public void DoShakeEffect()
	{
		mShakeEffect.Reset();
		mShakeEffect.Play(true);
		mShakeEffect.enabled = true;
	}
	
	public void DoFallEffect()
	{
	}
	
	/// <summary>
	/// Only the holder of a counted drop goes on. A jack landing on a bottom tile adds one jack
	/// target at its world position and is removed. When the last pending drop ends, the delegate
	/// fires.
	/// </summary>
	public void OnFallEnd()
	{
		if(!mDropCountFlag)
		{
			return;
		}
		
		mDropCountFlag = false;
		mDropCount --;
		if(mType == emDropObjecType.dot_target_jack && mTile != null)
		{
			if(mTile.IsBottom())
			{
				GH_GameStageDropDriver.instance.AddTargetValue(emDropTargetType.dtst_jack,1,mTransTemp.position);
				DoJackHide();
			}
		}
		
		if(mDropCount <= 0 && mDropEndDelegate != null)
		{
			mDropEndDelegate();
		}
	}
	
	/// <summary>
	/// Same steps as OnFallEnd, but it first restores unit scale, even when no drop is pending.
	/// </summary>
	void OnJellyOut()
	{
		mTransTemp.localScale = Vector3.one;
		
		if(!mDropCountFlag)
		{
			return;
		}
		
		mDropCountFlag = false;
		mDropCount --;
		if(mType == emDropObjecType.dot_target_jack && mTile != null)
		{
			if(mTile.IsBottom())
			{
				GH_GameStageDropDriver.instance.AddTargetValue(emDropTargetType.dtst_jack,1,mTransTemp.position);
				DoJackHide();
			}
		}
		
		if(mDropCount <= 0 && mDropEndDelegate != null)
		{
			mDropEndDelegate();
		}
	}
	
	/// <summary>
	/// Deactivates the object. When no scale-out is left pending and the driver has no skill
	/// running, it asks for the empty tiles to be updated with 0.
	/// </summary>
	void OnScaleOut()
	{
		gameObject.SetActive(false);
		mScaleCount --;
		if(mScaleCount <= 0 && GH_GameStageDropDriver.mSkillRunState.Count == 0)
		{
			GH_GameStageDropDriver.instance.UpdateEmptyTiles(0);
		}
	}
	
	/// <summary>
	/// Returns null when the manager has no definition for type.
	/// </summary>
	public static GH_ObjDefine GetObjDefine(emDropObjecType type)
	{
		GH_ObjDefine mImageDefine = null;
		GH_ObjDefineManager.instance.Get((int)type,ref mImageDefine);
		if(mImageDefine != null)
		{
			return mImageDefine;
		}
		return null;
	}
	
	/// <summary>
	/// Returns an empty string when the manager has no definition for type.
	/// </summary>
	public static string GetFearSpriteName(emDropObjecType type)
	{
		GH_ObjDefine mImageDefine = null;
		GH_ObjDefineManager.instance.Get((int)type,ref mImageDefine);
		if(mImageDefine != null)
		{
			return mImageDefine.mFearRes;
		}
		return String.Empty;
	}
	

	/// <summary>
	/// True for type values 1000 to 2999 inclusive.
	/// </summary>
	public bool IsTriggerAble()
	{
		if((int)mType >= 1000 && (int)mType < 3000)
		{
			return true;
		}
		return false;
	}
	
	public bool IsDangerous()
	{
		return mIsDangerous;
	}
	
	public emSkillType skillType
	{
		get
		{
			return mSkillType;
		}
	}
	
	public emDropObjecType dropobjType
	{
		get
		{
			return mType;
		}
	}
	
	/// <summary>
	/// The setter uses the same mask rules as SetInfo, applied to the new value; a negative value
	/// is stored as given and leaves the mask unchanged.
	/// </summary>
	public int protectLayer
	{
		get
		{
			return mProtectLayer;
		}
		set
		{
			mProtectLayer = value;
			if(mProtectLayer >= 0)
			{
				if(mProtectLayer > 0)
				{
					mProtectLayerAnimator.gameObject.SetActive(true);
					
					if(mProtectLayer > 2)
					{
						mProtectLayerAnimator.SetSprite("mask_layer_3");
					}
					else if(mProtectLayer > 1)
					{
						mProtectLayerAnimator.SetSprite("mask_layer_2");
					}
					else if(mProtectLayer > 0)
					{
						mProtectLayerAnimator.SetSprite("mask_layer_1");
					}
				}
				else
				{
					mProtectLayer = 0;
					mProtectLayerAnimator.gameObject.SetActive(false);
				}
			}
		}
	}
}
