// Stars a player holds in one chapter (big level), an entry of GH_GamePanelEnter.GetListBigLevelStar.
public class GH_BigLevelStar
{
	public int mStar;
}
