/*
 * Draws an animated electric line between two points and keeps a shared count of the lines still
 * playing. When the last line's animation finishes, every drop object of the static mType is
 * triggered with the star skill, and all skills are then resolved.
 */
using System.Collections.Generic;
using UnityEngine;

public class GH_DropElectricityLine : MonoBehaviour {

	// Use this for initialization
	void Start () {
        this.mAnimator.AnimationCompleted += this.OnAnimCompleted;
	}
	
	void OnAnimCompleted(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
	{
		base.gameObject.SetActive(false);
		GH_GameStageDropDriver.instance.OnSkillState(this.mSkillNumber, false);
		--mEleCount;
		// Only the last line to finish triggers the objects, because mEleCount is static and each
		// Show call increments it.
		if (mEleCount <= 0)
		{
			List<GH_DropObject> list = GH_DropTilesBox.Instance().GetDropObject(mType, false, false, GH_GameStageDropDriver.instance.SerialNumber);
			for (int i = 0, imax = list.Count; i < imax; ++i)
			{
				list[i].mTile.DoTrigger(GH_GameStageDropDriver.instance.SerialNumber, true, emSkillType.st_star, true, 0.0f, false);
			}
			GH_GameStageDropDriver.instance.DoAllSkill();
		}
	}
	public void Show(Vector3 start, Vector3 end)
	{
		// Vector3.Angle gives only 0 to 180 degrees, so downward lines are mirrored. For example,
		// a line pointing straight down gives 90, which becomes 270.
		float angle = 0;
		// Both ends are forced to depth mZ so the line lies flat and its length is measured in the
		// plane.
		start.z = mZ;
		end.z = mZ;
		angle = Vector3.Angle(Vector3.right, end - start);
		if ((end - start).y < 0)
		{
			angle = 360.0f - angle;
		}
		else if (end.y == start.y)
		{
			if (end.x < start.x)
			{
				angle = 180.0f;
			}
			else if (end.x > start.x)
			{
				angle = 0.0f;
			}
		}
		base.gameObject.SetActive(true);
		base.gameObject.transform.localPosition = start;
		base.gameObject.transform.localRotation = Quaternion.AngleAxis(angle, Vector3.forward);
		Vector2 line = this.mTiledSprite.dimensions;
		// Stretches the tiled sprite along its local x axis to the distance between start and end,
		// which the rotation then points at end.
		line.x = Vector3.Distance(end, start);
		this.mTiledSprite.dimensions = line;
		mAnimator.Play();
		this.mFrom = start;
		this.mTo = end;
		++mEleCount;
	}
    public static float mZ = -10.0f;
	public static emDropObjecType mType = emDropObjecType.dot_default;
	public static int mEleCount = 0;
	public tk2dTiledSprite mTiledSprite;
	public tk2dSpriteAnimator mAnimator;
	public int mSkillNumber;
	public Vector3 mFrom = Vector3.zero;
	public Vector3 mTo = Vector3.zero;
}
