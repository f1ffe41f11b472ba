// Whether a remote control key is held.
public enum emMiKeyState
{
	mk_up = 0,
	mk_down,
}
