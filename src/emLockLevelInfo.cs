// Unlock ways echoed by the level lock reply (GH_PanelUnlockLevel sends 1 tap, 2 stars, 3 coins).
public enum emLockLevelInfo
{
	li_unlockOp = 1,
	li_platformUnlock = 2,
	li_jinDouUnlock = 3,
}
