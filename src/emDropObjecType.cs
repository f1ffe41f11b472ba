// Drop object types. A type's number is its obj_define id; level data codes 1000 to 1003 and
// 3000/3001 give the tiles, the balloon and the jack.
public enum emDropObjecType
{
	dot_empty = 0,
	// Also the tile click type 1 that opens the piece picker (GH_DropSkillClick.LoadSkillItem).
	dot_default = 1,
	// Tomato, potato, pepper, garlic.
	dot_tile_0 = 1000,
	dot_tile_1 = 1001,
	dot_tile_2 = 1002,
	dot_tile_3 = 1003,
	dot_target_balloon = 3000,
	dot_target_jack = 3001,
}
