/*
 * Declares an empty class whose only member is a constructor that does nothing.
 */
using UnityEngine;



public class ExportAssetBundles
{
	public ExportAssetBundles()
	{
	}
}
