// The game's scale tween: scales mTargetGameObject, or its own object when none is set, from "from" to "to".
using UnityEngine;

public class GH_TweenScale : GH_Tweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;
	public GameObject mTargetGameObject = null;

	protected override void Sample(float factor)
	{
		Transform target = transform;
		if (mTargetGameObject != null)
		{
			target = mTargetGameObject.transform;
		}
		target.localScale = from + (to - from) * factor;
	}
}
