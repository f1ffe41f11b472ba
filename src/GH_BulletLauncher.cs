/*
 * Takes a free bullet from the pooled DropBulletObject allocator, assigns its target tile,
 * activates it and launches it from start to end at depth -15. It returns without launching if
 * that allocator cannot be found.
 */
using UnityEngine;

public class GH_BulletLauncher {
	public static void Launch(Vector3 start, Vector3 end, float speed,GH_DropTile targetTile)
	{
		GH_GameObjectAllocater allocater = null;
		if(!GH_GameObjectManager.Instance().GetAllocater(GH_AllocaterName.DropBulletObject, ref allocater))
		{
			return;
		}
	
		GameObject obj = null;
		allocater.GetFree(ref obj);
		
		GH_BulletObject bullet = obj.GetComponent<GH_BulletObject>();
		bullet.mTargetTile = targetTile;
		obj.SetActive(true);
		bullet.DoLaunch(speed, start, end, -15.0f);
	}	
}
