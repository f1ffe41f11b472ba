// An int counter held in an object (the step and score counters), read as a plain int.
public class _Int
{
	public int _value;

	public static implicit operator int(_Int v)
	{
		return v._value;
	}
}
