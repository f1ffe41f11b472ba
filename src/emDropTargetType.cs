// Level targets. A target's number is its id in gd_level_config and its obj_define id.
public enum emDropTargetType
{
	// dtst_tudou to dtst_suan is the range any plain fruit counts for.
	dtst_tudou = 9000,
	dtst_fanqie = 9001,
	dtst_qingjiao = 9002,
	dtst_suan = 9003,

	// Each skill block runs from fanqie to suan (GH_GameStageDropDriver.IsTarget).
	dtst_bomb_fanqie = 9010,
	dtst_bomb_tudou = 9011,
	dtst_bomb_qingjiao = 9012,
	dtst_bomb_suan = 9013,

	dtst_star_fanqie = 9020,
	dtst_star_tudou = 9021,
	dtst_star_qingjiao = 9022,
	dtst_star_suan = 9023,

	// 9031 is a target GH_PanelSkillItem names by number; the 9030s are left to it.
	dtst_starbomb_fanqie = 9040,
	dtst_starbomb_tudou = 9041,
	dtst_starbomb_qingjiao = 9042,
	dtst_starbomb_suan = 9043,

	dtst_anyskill = 9050,
	dtst_anyskill_fanqie = 9051,
	dtst_anyskill_tudou = 9052,
	dtst_anyskill_qingjiao = 9053,
	dtst_anyskill_suan = 9054,
	dtst_anystype = 9055,
	dtst_bomb = 9056,
	dtst_star = 9057,
	dtst_starbomb = 9058,

	dtst_balloon = 9060,
	dtst_jack = 9061,
	dtst_bug = 9062,
	dtst_mouse = 9063,
	dtst_rock = 9064,
	dtst_weed = 9065,
	dtst_ice = 9066,
	dtst_round = 9067,
	dtst_score = 9068,
	dtst_combo2 = 9069,
	dtst_combo3 = 9070,
	dtst_combo4 = 9071,
	dtst_combo5 = 9072,

	// No target.
	dtst_count = 9073,
}
