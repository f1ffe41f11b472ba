// The game's flying sprite: moves its object along a quadratic bezier curve and reports the landing.
using UnityEngine;

/// <summary>
/// A pooled sprite (pool GH_AllocaterName.BezierSprite): enable is true while it flies, and the pool takes it as
/// free when enable is false. On landing it hides, clears enable and calls mMovingEndDelegate with
/// the index and value it was given.
/// </summary>
public class GH_BezierMovingSprite : MonoBehaviour
{
	public delegate void MovingEndDelegate(int index, int param);

	public static MovingEndDelegate mMovingEndDelegate = null;

	public bool enable = false;

	protected int mIndex;
	protected int mValue;
	protected Vector3 mFrom;
	protected Vector3 mControl;
	protected Vector3 mTo;
	protected float mDuration;
	protected float mStartTime;

	void Update()
	{
		if (!enable)
		{
			return;
		}

		float t = 1.0f;
		if (mDuration > 0.0f)
		{
			t = (Time.time - mStartTime) / mDuration;
		}
		if (t > 0.9999f)
		{
			// Also rounds up a frame that lands on the end but falls short by float error.
			t = 1.0f;
		}

		// Quadratic bezier: (1-t)^2 * from + 2t(1-t) * control + t^2 * to.
		float s = 1.0f - t;
		transform.position = mFrom * (s * s) + mControl * (2.0f * t * s) + mTo * (t * t);

		if (t >= 1.0f)
		{
			enable = false;
			gameObject.SetActive(false);
			if (mMovingEndDelegate != null)
			{
				mMovingEndDelegate(mIndex, mValue);
			}
		}
	}

	/// <summary>
	/// Starts a flight of duration seconds from "from" to "to" through the control point.
	/// </summary>
	public void Move(int index, int value, Vector3 from, Vector3 control, Vector3 to, float duration)
	{
		mIndex = index;
		mValue = value;
		mFrom = from;
		mControl = control;
		mTo = to;
		mDuration = duration;
		mStartTime = Time.time;
		transform.position = from;
		enable = true;
		gameObject.SetActive(true);
	}
}
