// Shop page sub-type requested after a failed lucky wheel spin.
public enum emNAT
{
	// The coin price list, as emPagePurchase.purchaseInfoApply.pia_shopjindou.
	nat_daibi = 5,
}
