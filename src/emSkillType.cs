// Skills a piece can carry. The byte values are also tile click types: 0 fires item 8000, 5 item
// 8003 and 6 item 8001 (GH_DropSceneTileObject.OnClick).
public enum emSkillType
{
	st_default = 0,
	st_bomb = 1,
	st_star = 2,
	st_bomb_star = 3,
	st_clearlayer = 4,
	st_rowonly = 5,
	st_colonly = 6,
	st_special = 7,
}
