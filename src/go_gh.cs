// Protocol flags that Net_Post hands to HttpClient with a request; a failed request brings its
// flag back, where it is read as a C2GS_PROTOCOL value.
public enum go_gh
{
	// HttpClient keeps the session cookie only from a reply to protocol 1.
	GO_GH_FLAG_PASSPORT = 1,
	GO_GH_FLAG_GAME = 3,
	GO_GH_FLAG_GAME_RESULT = 4,
	GO_GH_FLAG_BONUS_INFO = 26,
}
