/*
 * On start, moves this object to the left anchor and sets the scroll area's visible length to the
 * horizontal distance between the two anchors.
 */
using UnityEngine;

public class GH_AutoSetMapOffset : MonoBehaviour
{
	public Transform mMiddleLeft;
	public Transform mMiddleRight;
	public tk2dUIScrollableArea mScrollableArea;

	private void Start()
	{
		transform.position = mMiddleLeft.position;
		mScrollableArea.VisibleAreaLength = mMiddleRight.position.x - mMiddleLeft.position.x;
	}

	private void Update()
	{
	}
}
