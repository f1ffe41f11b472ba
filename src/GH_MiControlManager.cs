// The game's remote-control focus manager: holds the focus cursor and the active layer whose areas the arrow keys move through.
using UnityEngine;

/// <summary>
/// Up and down (GH_MiControlInput) move between the areas of mActiveLayer; left, right and confirm
/// go to the layer's active area. mCursor marks the focused item.
/// </summary>
public class GH_MiControlManager : MonoBehaviour
{
	public static GH_MiControlManager _instance = null;

	public GameObject mCursor;
	public GH_MiControlLayer mActiveLayer = null;

	void Awake()
	{
		_instance = this;
	}

	/// <summary>
	/// A layer set in the scene starts with its first area that has an enabled item.
	/// </summary>
	void Start()
	{
		if (mActiveLayer != null && mActiveLayer.mActiveArea == null)
		{
			mActiveLayer.NextArea();
		}
	}

	public void PreArea()
	{
		mActiveLayer.PreArea();
	}

	public void NextArea()
	{
		mActiveLayer.NextArea();
	}
}
