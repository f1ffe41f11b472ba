// Reward kinds of the login bonus reply (2 coins, 3 lives, as the mobile reply reads them).
public enum emBonusType
{
	bt_daibi = 2,
	bt_tili = 3,
}
