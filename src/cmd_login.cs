// Command byte of the login request.
public enum cmd_login
{
	// Same id as the login reply (GS2C_LOGIN) and its simulated handler; Mobile_Post sends 1 too.
	GH_LOGIN = 1,
}
