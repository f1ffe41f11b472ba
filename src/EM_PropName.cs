// Player properties whose changes GH_Application listens to; each is the emPP slot it indexes.
public enum EM_PropName
{
	// The player's grade; emPP has no slot of that name, so it shares the VIP level's.
	grading = (int)emPP.pp_viplevel,
	life = (int)emPP.pp_life,
	lifemaxnum = (int)emPP.pp_maxlife,
	totalstar = (int)emPP.pp_totalstar,
}
