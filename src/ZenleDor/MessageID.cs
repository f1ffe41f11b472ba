// Header byte of the platform requests.
namespace ZenleDor
{
	public enum MessageID
	{
		ID_GS2C_PLATFORM = 0,
	}
}
