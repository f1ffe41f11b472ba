// Shop request sub-types, as the simulated server reads them. The reply echoes the sub-type, and
// the client reads it as an emPurchaseType.
public enum EnumPurchaseInfoType
{
	CMD_PURCHASE_BUY_INFO_STEP = 1,
	CMD_PURCHASE_BUY_INFO_TIME = 2,
	CMD_PURCHASE_BUY_INFO_CROSS_CLEAR = 3,
	CMD_PURCHASE_BUY_INFO_LIFE = 4,
	// The coin price list (four rows).
	CMD_PURCHASE_BUY_INFO_MOVE = 5,
}
