// States of a column's top mark.
public enum emMonState
{
	ms_default = 0,
	normal,
	warning,
	trigger,
	safemark,
}
