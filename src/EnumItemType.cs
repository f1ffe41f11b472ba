// Item ids the simulated server names.
public enum EnumItemType
{
	// The double score item, whose count the level finished reply carries.
	shuangbei = 8011,
}
