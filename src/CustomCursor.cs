// The game's mouse cursor: shows one of its cursor objects (0 main, 1 change-colour skill, 2 skill trigger).
using UnityEngine;

public class CustomCursor : MonoBehaviour
{
	public static CustomCursor instance = null;

	public GameObject[] cursors;

	protected int mActiveIndex = 0;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Shows the cursor at this index and hides the others.
	/// </summary>
	public int activeIndex
	{
		get
		{
			return mActiveIndex;
		}
		set
		{
			mActiveIndex = value;
			for (int i = 0; i < cursors.Length; i++)
			{
				cursors[i].SetActive(i == mActiveIndex);
			}
		}
	}
}
