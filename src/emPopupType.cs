// Why a level ended in the popup panel. Types 1 to 3 can be continued; 0 and pt_full replay.
public enum emPopupType
{
	pt_faild = 0,
	pt_step = 1,
	pt_time = 2,
	pt_overtile = 3,
	pt_full = 4,
	// None.
	pt_count = 5,
}
