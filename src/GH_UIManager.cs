/*
 * Keeps a static cache of UI prefabs loaded from Resources by name. Show and Get instantiate a
 * prefab on first use, store it in mUIDic and parent it under a root, and later calls reuse the
 * cached object. Hide destroys the object and removes it from the cache. Clear only empties the
 * dictionary without destroying the objects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GH_UIManager
{
	public static Dictionary<string, GameObject> mUIDic = new Dictionary<string, GameObject>();
	public static float mTimeDelta = 0f;

	public static bool Show(string name, emUIArea area = emUIArea.mid_center)
	{
		GameObject ui = null;
		// A cached UI is only reactivated here; area is ignored and the object keeps its current
		// parent.
		if (mUIDic.ContainsKey(name))
		{
			ui = mUIDic[name];
			ui.SetActive(true);
			return true;
		}
		ui = UnityEngine.Object.Instantiate(Resources.Load(name, typeof(GameObject))) as GameObject;
		if (ui != null)
		{
			ui.SetActive(true);
			mUIDic.Add(name, ui);
			switch (area)
			{
			// mid_center parents the object under the middle-center root and zeroes its local x
			// and y while keeping z. ui_root parents it under the UI root, and any other area
			// leaves it unparented.
			case emUIArea.mid_center:
				ui.transform.parent = GH_GameObject_Ref.instance.mMiddleCenterRoot.transform;
				Vector3 pos = ui.transform.localPosition;
				pos.x = 0f;
				pos.y = 0f;
				ui.transform.localPosition = pos;
				break;
			case emUIArea.ui_root:
				ui.transform.parent = GH_GameObject_Ref.instance.mUIRoot.transform;
				break;
			default:
				ui.transform.parent = null;
				break;
			}
			return true;
		}
		return false;
	}

	public static bool Get(string name, ref GameObject gb, bool buildNew = false, emUIArea area = emUIArea.mid_center)
	{
		GameObject ui = null;
		if (mUIDic.ContainsKey(name))
		{
			ui = mUIDic[name];
			gb = ui;
			return true;
		}
		// Without buildNew, a cache miss returns false and leaves gb unchanged. A newly built
		// object is not activated here, unlike in the Show overloads, and any area other than
		// mid_center goes under the UI root.
		if (!buildNew)
		{
			return false;
		}
		ui = UnityEngine.Object.Instantiate(Resources.Load(name, typeof(GameObject))) as GameObject;
		if (ui != null)
		{
			mUIDic.Add(name, ui);
			gb = ui;
			if (area == emUIArea.mid_center)
			{
				ui.transform.parent = GH_GameObject_Ref.instance.mMiddleCenterRoot.transform;
				Vector3 pos = ui.transform.localPosition;
				pos.x = 0f;
				pos.y = 0f;
				ui.transform.localPosition = pos;
			}
			else
			{
				ui.transform.parent = GH_GameObject_Ref.instance.mUIRoot.transform;
			}
			return true;
		}
		return false;
	}

	public static bool Show(string name, ref GameObject gb, emUIArea area = emUIArea.mid_center)
	{
		GameObject ui = null;
		if (mUIDic.ContainsKey(name))
		{
			ui = mUIDic[name];
			ui.SetActive(true);
			gb = ui;
			return true;
		}
		ui = UnityEngine.Object.Instantiate(Resources.Load(name, typeof(GameObject))) as GameObject;
		if (ui != null)
		{
			ui.SetActive(true);
			mUIDic.Add(name, ui);
			gb = ui;
			if (area == emUIArea.mid_center)
			{
				ui.transform.parent = GH_GameObject_Ref.instance.mMiddleCenterRoot.transform;
				Vector3 pos = ui.transform.localPosition;
				pos.x = 0f;
				pos.y = 0f;
				ui.transform.localPosition = pos;
			}
			else
			{
				ui.transform.parent = GH_GameObject_Ref.instance.mUIRoot.transform;
			}
			return true;
		}
		return false;
	}

	public static bool Hide(string name)
	{
		GameObject ui = null;
		if (mUIDic.ContainsKey(name))
		{
			ui = mUIDic[name];
			ui.SetActive(false);
			// Removing the key lets a later Show build a fresh instance. Unused assets are then
			// unloaded and a garbage collection is forced.
			mUIDic.Remove(name);
			UnityEngine.Object.Destroy(ui);
			Resources.UnloadUnusedAssets();
			GC.Collect();
			return true;
		}
		return false;
	}

	public static void Update(float timeDelta)
	{
	}

	public static void Clear()
	{
		mUIDic.Clear();
	}
}
