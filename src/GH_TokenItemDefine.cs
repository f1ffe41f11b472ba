/*
 * Shows one token pack and requests its payment. Start maps mTokenIndex 1 to 4 onto a goods index
 * and leaves gi_luck for any other value. OnClick sends that goods index through
 * Net_Post.ApplyPaymentInfo, and SetItemInfo fills in the amount and cost text.
 */
using UnityEngine;

public class GH_TokenItemDefine : MonoBehaviour 
{
	public tk2dTextMesh	mItemNumText;
	public tk2dTextMesh	mItemQCostText;
	public tk2dTextMesh	mItemYellowDCostText;
	public tk2dTextMesh	mItemRMBCostText;

	public GameObject	mPCRoot;
	public GameObject	mRMBRoot;

	//商品分组
	public int 	mTokenIndex;
	protected emGOODS_INDEX mGoodsIndex = emGOODS_INDEX.gi_luck;
	void Start()
	{
		switch(mTokenIndex)
		{
		case 1:
			mGoodsIndex = emGOODS_INDEX.gi_token1;
			break;
		case 2:
			mGoodsIndex = emGOODS_INDEX.gi_token2;
			break;
		case 3:
			mGoodsIndex = emGOODS_INDEX.gi_token3;
			break;
		case 4:
			mGoodsIndex = emGOODS_INDEX.gi_token4;
			break;
		}
	}

	public void OnClick()
	{
		// For this mobile type the fourth pack is not requested; the description of object
		// definition 90003 is shown instead, when that definition exists.
		if(GH_Application.mMobileType == emMobileType.mt_dianxin && mGoodsIndex == emGOODS_INDEX.gi_token4)
		{
			GH_ObjDefine objDefine = null;
			if(GH_ObjDefineManager.instance.Get(90003, ref objDefine))
			{
				GH_PopTips.Show(objDefine.mDesc,0.75f);
			}
			return;
		}

		Net_Post.ApplyPaymentInfo(0,0,(int)mGoodsIndex,1);
	}

	public void SetItemInfo(int tokenNum, int nQCost)
	{
		int onePrice = (int)(nQCost*0.8);

		//手机代币价格
		mItemNumText.Text = tokenNum.ToString();

		mRMBRoot.SetActive(true);

		mItemRMBCostText.Text = nQCost.ToString();
	}
}
