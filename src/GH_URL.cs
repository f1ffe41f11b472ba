/// <summary>
/// Holds the shared folder path for the game's configuration files.
/// </summary>
public static class GH_URL {

	public static string ConfigFilePath = "game_edit\\";
	
}
