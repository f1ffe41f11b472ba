/// <summary>
/// Plain data holder that pairs an item id with a count and a sprite name through simple get/set
/// properties.
/// </summary>
public class BackPackItemData
{
	private int itemId;
	private int count;
	private string spriteName;

	public int Count
	{
		get { return count; }
		set { count = value; }
	}

	public int ItemId
	{
		get { return itemId; }
		set { itemId = value; }
	}

	public string SpriteName
	{
		get { return spriteName; }
		set { spriteName = value; }
	}
}
