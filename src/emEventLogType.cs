// Event kinds for GH_EventLog.Post.
public enum emEventLogType
{
	WebErr = 0,
	LoginSuc,
	FirstDrop,
	OpenWin,
	LoadingClose,
}
