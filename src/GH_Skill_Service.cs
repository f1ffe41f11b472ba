// Holds the skill hint kinds, the AssignShow column of obj_define.
public class GH_Skill_Service
{
	// GH_PanelSkillItem.AddPlayAssign picks the items to highlight by the same numbers.
	public enum emSKILL_EFFECT
	{
		se_changeitem = 1,
		se_remove = 2,
		se_removeline = 3,
		se_filleffect = 4,
		se_fill = 5,
		// Danger: a column is nearly full.
		se_same = 6,
	}
}
