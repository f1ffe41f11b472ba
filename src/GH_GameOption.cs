/*
 * Each click toggles all option buttons between shown and hidden. mFlag remembers the current
 * state, and Open sets that state directly.
 */
using UnityEngine;

public class GH_GameOption : MonoBehaviour
{
	public GameObject[] mButtonOption;
	protected bool mFlag;

	private void Start()
	{
	}

	private void OnClick()
	{
		if (!mFlag)
		{
			Open(true);
		}
		else
		{
			Open(false);
		}
	}

	public void Open(bool flag)
	{
		for (int i = 0, count = mButtonOption.Length; i < count; i++)
		{
			mButtonOption[i].SetActive(flag);
		}
		mFlag = flag;
	}
}
