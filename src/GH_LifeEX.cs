using UnityEngine;

/// <summary>
/// Lazily created singleton; its Update has to be called from outside with the frame delta.
/// </summary>
public class GH_LifeEX 
{
	protected static	GH_LifeEX	mInstance = null;
	public		float		mLifeBoxTime = 0;	//使用生命盒子剩余时间
	public		int			mLifeBoxLife = 0;	//生命值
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
		if(mLifeBoxTime > 0)
		{
			mLifeBoxTime -= timeDelta;
			// When the box time ends, its bonus comes off the max life just once, because mLifeBoxTime
			// is clamped to 0.
			if(mLifeBoxTime <= 0)
			{
				mLifeBoxTime = 0;
				GH_DropScoreInfo.mMaxLife -= mLifeBoxLife;
				if(GH_GamePanelEnter.Instance())
				{
					GH_GamePanelEnter.Instance().Life = GH_LocalPlayer.Instance().GetProperty(emPP.pp_life);
				}
			}
		}
	}
}
