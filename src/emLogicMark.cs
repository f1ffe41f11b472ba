// Yes/no flags in server replies.
public enum emLogicMark
{
	lm_yes = 1,
}
