// Phone carrier, as the Android side reports it to MobilePay.GetMobileInfo.
public enum emMobileType
{
	mt_default = 0,
	mt_dianxin = 1,
}
