// The game's 2D camera: maps a screen x to a world x for the aim in a level.
using UnityEngine;

/// <summary>
/// An orthographic view, mOrthographicSize world units from its middle to its top edge, with the
/// screen's aspect. As with a tk2d camera the object's x is the world x of the left screen edge, so
/// ScreenXToWorldX gives 0 to GetViewWorldWidth() across the screen from there.
/// </summary>
public class GH_Camera : MonoBehaviour
{
	public static GH_Camera instance = null;

	public float mOrthographicSize = 320.0f;

	void Awake()
	{
		instance = this;
	}

	public float GetViewWorldWidth()
	{
		return mOrthographicSize * 2.0f * Screen.width / Screen.height;
	}

	public float ScreenXToWorldX(float screenX)
	{
		return transform.position.x + screenX * GetViewWorldWidth() / Screen.width;
	}
}
