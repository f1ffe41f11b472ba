// Skill item ids (8000 to 8005), named once by the item and once by what it does.
public enum emItemType
{
	it_pet = 8000,
	it_skill_single = 8001,
	it_skill_garden = 8002,
	it_skill_super = 8003,
	it_skill_global = 8004,
	it_skill_color_change = 8005,

	// Clears one piece.
	it_singletrigger = it_pet,
	// Clears a column.
	it_colonly = it_skill_single,
	// Clears the baskets.
	it_clearlayer = it_skill_garden,
	// Clears a row.
	it_rowonly = it_skill_super,
	// Picks the next piece.
	it_next = it_skill_global,
	// Recolours a piece.
	it_changetype = it_skill_color_change,
}
