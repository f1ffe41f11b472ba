// Where a ResourceLoader's resource comes from; no value is used yet.
public enum ResourceFrom
{
}
