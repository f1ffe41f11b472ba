// The game's radial progress mask: keeps the filled part of a round progress sprite (the art is not drawn).
using UnityEngine;

public class GH_RadialMask : MonoBehaviour
{
	protected float mValue = 0.0f;

	/// <summary>
	/// The filled part, from 0 to 1.
	/// </summary>
	public float value
	{
		get
		{
			return mValue;
		}
		set
		{
			mValue = value;
		}
	}
}
