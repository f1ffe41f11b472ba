// Operation byte of a shop request, as the simulated server reads it; the same numbers as
// emShopInfoType (request) and emOpType (reply).
public enum EnumPurchaseOpType
{
	CMD_PURCHASE_BUY_INFO_C2S = 0,
	CMD_PURCHASE_REQ_C2S = 1,
}
