// Operation byte of a shop request: price info or purchase.
public enum emShopInfoType
{
	mBuyInfo = 0,
	mBuyBoom = 1,
}
