/*
 * Scrolls a texture's offset every frame. Update moves mValue up or down at mSpeedScale units per
 * second and wraps it into the 0 to 1 range. It then writes the value through the u or v setter,
 * which copies mTexture's offset, changes one component and assigns it back. The a setter does the
 * same for the colour's alpha, but Update never calls it.
 */
using UnityEngine;

//对贴图材质的UV和透明度动画
public class GH_CBUVAnimation : MonoBehaviour
{
	public enum emUVAni
	{
		u = 0,
		v,
	}

	public enum emUVAniType
	{
		uvat_add = 0,		//正向递增
		uvat_sub,			//反向递增
	}

	public GH_Texture	mTexture;
	public emUVAni		mUVAni;
	public emUVAniType 	mUVAniType = emUVAniType.uvat_sub;
	public float		mSpeedScale = 1.0f;		//速度缩放
	protected float		mValue;

	void Start () 
	{
	
	}

	//Update----------------------------------------------------------------------------------------
	void Update () 
	{
		switch (mUVAniType)
		{
		case emUVAniType.uvat_add:
			mValue += Time.deltaTime * mSpeedScale;
			// The wrap resets the value instead of subtracting 1, so any overshoot is dropped:
			// 0.98 plus a 0.05 step gives 1.03, which then becomes 0.
			if(mValue > 1.0f)
			{
				mValue = 0.0f;
			}
			break;

		case emUVAniType.uvat_sub:
				mValue -= Time.deltaTime * mSpeedScale;
			if(mValue < 0.0f)
			{
				mValue = 1.0f;
			}
			break;

		default:
			break;
		}
		switch (mUVAni)
		{
		case emUVAni.u:
			u = mValue;
			break;

		case emUVAni.v:
			v = mValue;
			break;

		default:
			break;
		}
	}

	public float u
	{
		set
		{
			// Vector2 is a value type, so setting uv.x alone would not reach mTexture; the edited
			// copy has to be assigned back.
			Vector2 uv = mTexture.mTextureOffset;
			uv.x = value;
			mTexture.mTextureOffset = uv;
		}
	}

	public float v
	{
		set
		{
			Vector2 uv = mTexture.mTextureOffset;
			uv.y = value;
			mTexture.mTextureOffset = uv;
		}
	}

	public float a
	{
		set
		{
			Color color = mTexture.mColor;
			color.a = value;
			mTexture.mColor = color;
		}
	}
}
