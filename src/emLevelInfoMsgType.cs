// Level lock request types sent after a level sync.
public enum emLevelInfoMsgType
{
	// Reloads the list of unlocked levels, as emLockLevelOp.lho_loadLockInfo.
	mt_homeagain = 3,
}
