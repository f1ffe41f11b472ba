/// <summary>
/// Holds one row of the object definition table, filled column by column by
/// GH_ObjDefineManager.Load. mID starts at -1 and the string fields start empty. mOnTriggerValue is
/// set only when mOnTriggerType is not a dash.
/// </summary>
public class GH_ObjDefine
{
	public float mOnTriggerValue;
	public int mID = -1;
	public string mIcon = string.Empty;
	public string mBaseRes = string.Empty;
	public string mNormalRes = string.Empty;
	public string mFearRes = string.Empty;
	public string mBombRes = string.Empty;
	public string mStarRes = string.Empty;
	public string mRowClearRes = string.Empty;
	public string mBombLightRes = string.Empty;
	public string mStarLightRes = string.Empty;
	public string mRowClearLightRes = string.Empty;
	public string mOnTriggerType = string.Empty;
	public string mDesc = string.Empty;
	public string mBackPackUse = string.Empty;
	public string mShopItemDesc = string.Empty;
	public string mAssignShow = string.Empty;
}
