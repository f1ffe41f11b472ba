// The game's position tween: moves its object from "from" to "to", in local or world space.
using UnityEngine;

public class GH_TweenPosition : GH_Tweener
{
	public Vector3 from = Vector3.zero;
	public Vector3 to = Vector3.zero;
	public bool mUseWorldPosition = false;

	protected override void Sample(float factor)
	{
		Vector3 pos = from + (to - from) * factor;
		if (mUseWorldPosition)
		{
			transform.position = pos;
		}
		else
		{
			transform.localPosition = pos;
		}
	}

	/// <summary>
	/// Starts a tween on go (adding one if it has none) from where it is now to pos.
	/// </summary>
	public static GH_TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		GH_TweenPosition comp = go.GetComponent<GH_TweenPosition>();
		if (comp == null)
		{
			comp = go.AddComponent(typeof(GH_TweenPosition)) as GH_TweenPosition;
		}

		if (comp.mUseWorldPosition)
		{
			comp.from = go.transform.position;
		}
		else
		{
			comp.from = go.transform.localPosition;
		}
		comp.to = pos;
		comp.duration = duration;
		comp.Reset();
		comp.Play(true);
		return comp;
	}
}
