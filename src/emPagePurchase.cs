// Holds the sub-types that open a shop page through Net_Post.OnPurchaseInfoApply.
public class emPagePurchase
{
	// The same numbers as EnumPurchaseInfoType: the life price and the coin price list.
	public enum purchaseInfoApply
	{
		pia_shoptili = 4,
		pia_shopjindou = 5,
	}
}
