// The game's launcher of flying sprites: takes a sprite from the GH_AllocaterName.BezierSprite pool and sends it along a curve.
using UnityEngine;

public class GH_BezierSpriteEffect
{
	/// <summary>
	/// Flies a sprite from "from" to "to" (world positions) in duration seconds. The curve bends to a
	/// random side, its control point set off from the middle by curveOffset times the distance
	/// (the callers scale the offset with the distance or pick it at random).
	/// An empty spriteName keeps the sprite the pooled object has. On landing
	/// GH_BezierMovingSprite.mMovingEndDelegate gets index and value. Nothing flies, and nothing is
	/// reported, when the pool is missing or has no free sprite.
	/// </summary>
	public static void LuanchRandom(int index, int value, Vector3 from, Vector3 to, float curveOffset, Color color, string spriteName, float duration)
	{
		GH_GameObjectAllocater allocater = null;
		if (!GH_GameObjectManager.Instance().GetAllocater(GH_AllocaterName.BezierSprite, ref allocater))
		{
			return;
		}

		GameObject obj = null;
		if (!allocater.GetFree(ref obj))
		{
			return;
		}

		tk2dSprite sprite = obj.GetComponent<tk2dSprite>();
		if (sprite != null)
		{
			if (!string.IsNullOrEmpty(spriteName))
			{
				sprite.SetSprite(spriteName);
			}
			sprite.color = color;
		}

		// The control point sits off the middle of the line, at right angles to it.
		Vector3 dir = to - from;
		Vector3 side = new Vector3(-dir.y, dir.x, 0.0f);
		if (Random.Range(0, 2) == 0)
		{
			side = -side;
		}
		Vector3 control = from + dir * 0.5f + side * curveOffset;

		obj.GetComponent<GH_BezierMovingSprite>().Move(index, value, from, control, to, duration);
	}

	/// <summary>
	/// Flies a reward icon (spriteName) from a finished star to the reward counter in one second; it
	/// reports index -2, which adds nothing.
	/// </summary>
	public static void LuanchStarReward(Vector2 from, Vector3 to, float curveOffset, string spriteName)
	{
		LuanchRandom(-2, 0, from, to, curveOffset, Color.white, spriteName, 1.0f);
	}
}
