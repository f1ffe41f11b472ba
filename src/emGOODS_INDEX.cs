// Payment goods ids of the coin packs (MobilePay credits packs 1 to 4).
public enum emGOODS_INDEX
{
	gi_luck = 0,
	gi_token1 = 1,
	gi_token2 = 2,
	gi_token3 = 3,
	gi_token4 = 4,
}
