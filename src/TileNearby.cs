// Slots of GH_DropTile.mNearby: 0 up-left, 1 up, 2 up-right, 3 right, 4 down-right, 5 down,
// 6 down-left, 7 left (GH_DropTilesBox.Build fills them by number).
public enum TileNearby
{
	tn_top = 1,
	tn_bottom = 5,
	tn_max = 8,
}
