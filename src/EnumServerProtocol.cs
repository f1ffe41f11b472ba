// Protocol ids of the local simulated server. A handler sits at the command byte of its request
// (cmd_gh, cmd_login) and writes the same id as byte 0 of its reply (GS2C_PROTOCOL).
public enum EnumServerProtocol
{
	ID_S2C_LOGIN_CMD = 1,
	ID_S2C_LEVEL_ENTER_CMD = 3,
	ID_S2C_LEVEL_FINISHED_CMD = 4,
	ID_S2C_ITEM_BUY_CMD = 5,
	ID_S2C_ITEM_USE_CMD = 6,
	ID_S2C_ITEM_INFO_APPLY_CMD = 7,
	ID_S2C_LIFE_RECOVER_CMD = 8,
	ID_S2C_PURCHASE_CMD = 9,
	ID_S2C_APPLY_PAYMENT_CMD = 23,
	ID_S2C_SHIP_GOODS_CMD = 24,
	ID_S2C_APPLY_BONUS_CMD = 26,
	ID_S2C_APPLY_LEVEL_LOCK_CMD = 28,
	ID_S2C_NEWBIE_FINISHED_CMD = 29,
	ID_S2C_APPLY_SHOP_CHANGEWAN_LEFT_TIME_CMD = 30,
	// Size of the handler table: GH_LocalServerSimulate passes on command bytes 1 to 100.
	ID_MAX = 101,
}
