/*
 * A singly linked list node holding one friend's head data; GetEnd follows mNext to the tail, and
 * returns null for a null start.
 */
using UnityEngine;

public class GH_MapFriendHead
{
	public string mHeadUrl = string.Empty;
	public int mLZType;
	public int mLZLvl;

	public GH_MapFriendHead mNext;

	public static GH_MapFriendHead GetEnd(GH_MapFriendHead head)
	{
		if (head == null) {
			return null;
		}
		
		GH_MapFriendHead pre = null;
		while (true) {
			pre = head.mNext;
			if (pre == null) {
				pre = head;
				break;
			}
			
			head = head.mNext;
		}
		
		return pre;
	}
}
