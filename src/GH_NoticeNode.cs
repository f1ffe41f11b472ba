/// <summary>
/// Holds an ID and a time value, both set by the constructor.
/// </summary>
public class GH_NoticeNode
{
    public	int		mID  = -1;
    public	float	mTime = 0;

    public GH_NoticeNode(int id, float time)
    {
        mID = id;
        mTime = time;
    }
}
