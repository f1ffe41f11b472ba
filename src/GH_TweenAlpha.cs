// The game's alpha tween: fades the sprite or text on its object from "from" to "to", and can hide the object at the end.
using UnityEngine;

public class GH_TweenAlpha : GH_Tweener
{
	public float from = 1.0f;
	public float to = 1.0f;
	public bool FinishedHide = false;

	protected float mAlpha = 1.0f;

	/// <summary>
	/// The alpha last set; setting it changes the colour's alpha of the sprite or text mesh on this
	/// object.
	/// </summary>
	public float alpha
	{
		get
		{
			return mAlpha;
		}
		set
		{
			mAlpha = value;

			tk2dBaseSprite sprite = GetComponent<tk2dBaseSprite>();
			if (sprite != null)
			{
				Color c = sprite.color;
				c.a = value;
				sprite.color = c;
			}

			tk2dTextMesh textMesh = GetComponent<tk2dTextMesh>();
			if (textMesh != null)
			{
				Color c = textMesh.color;
				c.a = value;
				textMesh.color = c;
			}

			EasyFontTextMesh easyText = GetComponent<EasyFontTextMesh>();
			if (easyText != null)
			{
				Color c = easyText.color;
				c.a = value;
				easyText.SetColor(c);
			}
		}
	}

	protected override void Sample(float factor)
	{
		alpha = from + (to - from) * factor;
	}

	protected override void OnFinished()
	{
		if (FinishedHide)
		{
			gameObject.SetActive(false);
		}
	}
}
