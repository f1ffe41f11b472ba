// Tile states by name, for code that tests a cell's emTileType.
public static class GH_DropTileState
{
	/// <summary>
	/// An empty cell to fill is a playable one, not a hole or the top-end row.
	/// </summary>
	public const emTileType Empty = emTileType.tt_normal;
}
