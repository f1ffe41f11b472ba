using UnityEngine;

/// <summary>
/// Lazily created singleton; its Update has to be called from outside with the frame delta.
/// </summary>
public class GH_LifeEX 
{
	protected static	GH_LifeEX	mInstance = null;
	public		float		mTime1 = 0;	//使用生命盒子剩余时间
	public		int			mVal1 = 0;	//生命值
	public static GH_LifeEX Instance()
	{
		if(mInstance == null)
		{
			mInstance = new GH_LifeEX();
		}
		return mInstance;
	}

	public void Update(float timeDelta)
	{
		if(mTime1 > 0)
		{
			mTime1 -= timeDelta;
			// When the box time ends, its bonus comes off the max life just once, because mTime1
			// is clamped to 0.
			if(mTime1 <= 0)
			{
				mTime1 = 0;
				GH_DropScoreInfo.mMaxLife -= mVal1;
				if(GH_GamePanelEnter.Instance())
				{
					GH_GamePanelEnter.Instance().Life = GH_LocalPlayer.Instance().GetProperty(emPP.pp_life);
				}
			}
		}
	}
}
