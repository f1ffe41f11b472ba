// The game's tween base: runs a value from its start to its end over duration after delay, then sends callWhenFinished.
using UnityEngine;

/// <summary>
/// A tween plays while the component is enabled. Play starts a run (forward from "from" to "to", or
/// backward) at the current time, Reset puts the value back at the start of the current direction.
/// A tween enabled without Play (as set in a scene, or after Reset) starts its run at its first
/// Update. The value moves after delay, for duration seconds; when a run of style Once ends, the
/// tween disables itself and then sends callWhenFinished once, to eventReceiver or to its own object
/// when none is set. PingPong runs never end.
/// </summary>
public abstract class GH_Tweener : MonoBehaviour
{
	public enum emStyle
	{
		Once = 0,
		PingPong,
	}

	public emStyle style = emStyle.Once;
	public float delay = 0.0f;
	public float duration = 1.0f;
	public GameObject eventReceiver = null;
	public string callWhenFinished = string.Empty;

	protected bool mForward = true;
	protected bool mStarted = false;
	protected float mStartTime = 0.0f;

	void Update()
	{
		if (!mStarted)
		{
			mStarted = true;
			mStartTime = Time.time;
		}

		float time = Time.time - mStartTime - delay;
		if (time < 0.0f)
		{
			return;
		}

		float factor = 1.0f;
		if (duration > 0.0f)
		{
			factor = time / duration;
		}

		if (style == emStyle.PingPong)
		{
			factor = factor % 2.0f;
			if (factor > 1.0f)
			{
				factor = 2.0f - factor;
			}
		}
		else if (factor > 0.9999f)
		{
			// Also rounds up a frame that lands on the end but falls short by float error.
			factor = 1.0f;
		}

		Sample(mForward ? factor : 1.0f - factor);

		if (style == emStyle.Once && factor >= 1.0f)
		{
			// Disabled before the message, so a receiver may start the tween again.
			mStarted = false;
			enabled = false;

			GameObject receiver = eventReceiver;
			if (receiver == null)
			{
				receiver = gameObject;
			}
			if (!string.IsNullOrEmpty(callWhenFinished))
			{
				receiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
			}
			OnFinished();
		}
	}

	/// <summary>
	/// Starts a run: forward goes from "from" to "to", backward from "to" to "from".
	/// </summary>
	public void Play(bool forward = true)
	{
		mForward = forward;
		mStarted = true;
		mStartTime = Time.time;
		enabled = true;
	}

	/// <summary>
	/// Puts the value back at the start of the current direction; the run starts again from there.
	/// </summary>
	public void Reset()
	{
		mStarted = false;
		Sample(mForward ? 0.0f : 1.0f);
	}

	/// <summary>
	/// Sets the value for a factor from 0 (from) to 1 (to).
	/// </summary>
	protected abstract void Sample(float factor);

	protected virtual void OnFinished()
	{
	}
}
