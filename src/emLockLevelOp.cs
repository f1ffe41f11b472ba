// Level lock request types (the simulated server handles 1, 2 and 3).
public enum emLockLevelOp
{
	lho_applyInfo = 1,
	lho_opLifeUnlock = 2,
	lho_loadLockInfo = 3,
}
