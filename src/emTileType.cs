// Board cell types. An ordinary playable cell keeps the default, tt_normal.
public enum emTileType
{
	tt_normal = 0,
	tt_null,
	tt_topend,
	tt_rock,
	tt_weed,
	tt_weed_0,
	tt_weed_1,
	tt_weed_2,
	tt_weed_3,
}
