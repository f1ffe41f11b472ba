// Sign-in reply types: 1 shows the sign-in panel, 2 hands out an award.
public enum emSigninResultType
{
	rt_no_award = 1,
	rt_part_award = 2,
}
