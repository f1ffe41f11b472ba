// Platform protocols; Platform_Response handles the ids between MIN and NumberTotal.
namespace ZenleDor
{
	public enum PlatformProtocol
	{
		Protocol_MIN = 0,
		Protocol_ApplyPlatformInfo,
		Protocol_GetPlatformFriendInfo,
		Protocol_ApplyPFKey,
		Protocol_SetFeeds,
		Protocol_NumberTotal,
	}
}
