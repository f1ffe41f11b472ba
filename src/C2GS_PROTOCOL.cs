// Request protocols as the retry panel knows them (GH_PanelNetRetry: 1 login, 3 level enter,
// 4 level finished, 26 bonus info); they equal the go_gh flags sent with those requests.
public enum C2GS_PROTOCOL
{
	C2GS_LOGIN = 1,
	// A login stored as the last failure never turns a repeat into a reconnect.
	C2GS_player_login = C2GS_LOGIN,
	C2GS_PING_REQ = 2,
	C2GS_LEVEL_ENTER_REQ = 3,
	C2GS_LEVEL_FINISHED_REQ = 4,
	C2GS_BONUS_INFO_REQ = 26,
	// Matches no request, so the next failure is never taken for a repeat.
	C2GS_end,
}
