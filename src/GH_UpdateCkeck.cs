// Update check settings: where GH_Application.LoadTXTFile takes the game's data from.
public static class GH_UpdateCkeck
{
	/// <summary>
	/// The data ships in Resources and nothing downloads newer copies, so only Resources is read.
	/// </summary>
	public static bool USE_PACKAGE_RES = true;
}
