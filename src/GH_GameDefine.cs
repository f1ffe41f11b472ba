// Holds the ids of the items and goods that the shop and payment replies treat specially.
public class GH_GameDefine
{
	public enum emItemSpecialID
	{
		// Item ids; the login reply reports today's buys of 8013, 8010 and 8000 in that order.
		delete = 8000,
		shit = 8004,
		goon = 8010,
		bag = 8013,
		// The 10-day bundle.
		growth = 8500,
		// Payment goods ids, as MobilePay and GH_PanelNewbieGift use them.
		newbieGift = 12,
		levelContinue = 14,
	}
}
