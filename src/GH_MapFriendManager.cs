/*
 * Keeps, for each level ID, a linked list of friend heads in a static dictionary. The first friend
 * added for a level creates the list and instantiates a portrait prefab under that level's map
 * item. Later friends are only appended to the tail, so only the first friend gets a portrait.
 */
using UnityEngine;
using System.Collections.Generic;

public class GH_MapFriendManager
{
	public static Dictionary<int, GH_MapFriendHead> mMapFriendHead = new Dictionary<int, GH_MapFriendHead>();

	// Use this for initialization
	void Start()
	{
	}

	public static void AddFriendHead(int levelID, int lzType, int lzLvl, string playerName, string url, string name)
	{
		if (levelID <= 0) {
			return;
		}

		GH_MapFriendHead newHead = null;
		GH_MapFriendHead current = null;
		
		newHead = new GH_MapFriendHead();
		
		newHead.mLZType = lzType;
		newHead.mLZLvl = lzLvl;
		newHead.mHeadUrl = url;

		if (mMapFriendHead.ContainsKey(levelID)) {
			current = GH_MapFriendHead.GetEnd(mMapFriendHead[levelID]);
			current.mNext = newHead;
		} else {
			current = newHead;
			mMapFriendHead[levelID] = current;
			
			GameObject obj = Resources.Load("_MapPortrait") as GameObject;
			obj = Object.Instantiate(obj) as GameObject;
			if (obj != null) {
				// mItemsRoot is indexed by levelID - 1, so level 1 uses element 0.
				obj.transform.parent = GH_DragMap.instance.mItemsRoot[levelID - 1].transform;
				obj.transform.localPosition = new Vector3(0, 15, -5);
				obj.SetActive(true);
				
				MapPortrait portriat = obj.GetComponent<MapPortrait>();
				portriat.SetPortrait(lzType, lzLvl, playerName, url, name);
			}
		}
	}
}
