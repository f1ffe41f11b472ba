using UnityEngine;

public class GH_MapArrow : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
	
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}

	public GH_TweenPosition mTweenPosition;
	public Vector3[] mFrom;
	
	/// <summary>
	/// levelIndex is 1-based; levels above 17 hide the arrow, and mFrom must hold at least 17
	/// entries.
	/// </summary>
	public void SetLevel(int levelIndex)
	{
		if (levelIndex > 17) {
			gameObject.SetActive(false);
			return;
		}

		Vector3 from = mFrom[levelIndex - 1];

		mTweenPosition.from = from;
		// The arrow bobs between its base point and a point offset by (45, 30).
		mTweenPosition.to = from + new Vector3(45, 30, 0);
		transform.localPosition = from;
		gameObject.SetActive(true);
	}
}
