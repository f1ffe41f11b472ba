// Command bytes of the client's log reports, sent with the game's message header.
public enum clientLogCmd
{
	// Above every id the game's request tables use, so no reply handler picks it up.
	CLIENT_LOG_LEVEL_RESULT = 34,
}
