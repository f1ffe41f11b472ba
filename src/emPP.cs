// Player properties held by GH_LocalPlayer, one slot each.
public enum emPP
{
	pp_id = 0,
	pp_life = 1,
	// Set from the server replies.
	pp_maxlife = 2,
	// Read as the life cap: the same slot as pp_maxlife.
	pp_life_max = pp_maxlife,
	pp_daibi = 3,
	pp_totalstar = 4,
	pp_viplevel = 5,
	pp_isvip = 6,
	pp_isvipyear = 7,
	pp_isvipluxury = 8,
	// Number of slots.
	pp_count = 9,
}
