// What a GH_TileSide edge needs on one side: nothing, no cell, or a cell.
public enum emSideCondition
{
	sc_default = 0,
	sc_default_opacity,
	sc_tile,
}
