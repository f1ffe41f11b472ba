// Event kinds for GH_XXXXXXXX.Post.
public enum emXXXType
{
	WebErr = 0,
	LoginSuc,
	FirstDrop,
	OpenWin,
	LoadingClose,
}
