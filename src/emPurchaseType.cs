// Shop sub-types as the client reads them from a reply; the same numbers as EnumPurchaseInfoType.
public enum emPurchaseType
{
	// More steps.
	pt_derectBuy = 1,
	// More time.
	pt_useDaibi = 2,
	// Clearing bottom rows.
	pt_useQpoint = 3,
	pt_buyLife = 4,
	// The coin price list.
	pt_getdaibi = 5,
}
