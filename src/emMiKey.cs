// Remote control keys.
public enum emMiKey
{
	mk_default = 0,
	mk_left,
	mk_right,
	mk_up,
	mk_down,
	mk_enter,
	mk_back,
}
