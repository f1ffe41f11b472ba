// Creatures on the board; level code 3199 draws a coloured bug from 2 to 5.
public enum emDropSceneMoveable
{
	dsm_default = 0,
	dsm_bug = 1,
	dsm_bug_g = 2,
	dsm_bug_r = 3,
	dsm_bug_y = 4,
	dsm_bug_b = 5,
	dsm_mouse = 6,
}
