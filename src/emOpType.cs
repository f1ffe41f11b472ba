// Operation byte of a shop reply, echoed from the request (emShopInfoType).
public enum emOpType
{
	ot_buy = 0,
	ot_execute = 1,
}
