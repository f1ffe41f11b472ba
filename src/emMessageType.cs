// Gift message kinds: asking friends for lives, or sending them.
public enum emMessageType
{
	mt_apply = 1,
	mt_giftSend = 2,
}
