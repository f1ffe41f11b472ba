// Update check settings: where GH_Application.LoadTXTFile takes the game's data from.
public static class GH_UpdateCkeck
{
	/// <summary>
	/// The data ships in Resources; a table put in the data folder's version folder (e.g. a
	/// system.txt naming another mobile server) is read instead of the shipped one.
	/// </summary>
	public static bool USE_PACKAGE_RES = false;
}
