// Rank list types: the server's ranks by level and the friends' ranks.
public enum emRankType
{
	rt_byLevel = 1,
	// Friend heads on the map are placed from rank type 2.
	rt_friend = 2,
	// The names GH_LocalPlayer keeps its two lists under.
	Server = rt_byLevel,
	Friend = rt_friend,
}
