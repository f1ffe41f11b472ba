/*
 * Bridges in-app payment with an Android activity and applies what was bought. PayOrder stores the
 * goods index in the static mIndex and asks the current Unity activity to run PayMethod.
 * HandleResult, a public instance method taking a string, parses the outcome and on success calls
 * AddItemToPlayer, which grants goods by that stored index. Because mIndex is shared, a result
 * must follow its own PayOrder: a second order placed first changes what gets granted.
 * GetMobileType and GetMobileInfo pair the same way to set GH_Application.mMobileType.
 */
using UnityEngine;
public class MobilePay : MonoBehaviour
{
	private static int mItemNum;

	/// <summary>
	/// Index from the latest PayOrder, which AddItemToPlayer reads when the result arrives.
	/// </summary>
	private static int mIndex = 0;
	//根据编号 购买点数
	public static void PayOrder(int payIndex)
	{
		mIndex = payIndex;
		// Looks up UnityPlayer.currentActivity through JNI and calls its PayMethod with the index
		// as a string.
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");  
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");  
		jo.Call("PayMethod", "" + payIndex);  
	}
	
	public static void GetMobileType()
	{
		// Skips the JNI call in the Windows editor, where there is no Android activity.
		if(Application.platform == RuntimePlatform.WindowsEditor)
		{
			return;
		}
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");  
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");  
		jo.Call("GetMobileInfo", "");
	}
	
	public void GetMobileInfo(string type)
	{
		// The string must parse as an integer; int.Parse throws on non-numeric text.
		GH_Application.mMobileType = (emMobileType)(int.Parse(type));
	}
	
	public void HandleResult(string result)
	{
		//0 失败 1 成功
		int status = int.Parse(result);
		// Any positive number counts as success. 0 or a negative number goes to HandlerFailure,
		// and non-numeric text throws from int.Parse.
		if(status > 0)
		{
			AddItemToPlayer();
		}
		else
		{
			HandlerFailure();
		}
	}
	//充值成功后
	public static void AddItemToPlayer()
	{
		GH_ServerPlayer sp = GH_ServerPlayer.Instance();
		GH_LocalPlayer localPlayer = GH_LocalPlayer.Instance();
		GH_SP_ItemInfo ii = null;
		// Token cases add GH_ServerConfig counts, so GH_ServerConfig.Load must have run. Cases 5
		// to 10 add one item each: 5 is 8004, 6 is 8005, 7 is 8000, 8 is 8001, 9 is 8003 and 10 is
		// 8002.
		switch(mIndex)
		{
		case (int)emGOODS_INDEX.gi_token1:
		case (int)emGOODS_INDEX.gi_token2:
		case (int)emGOODS_INDEX.gi_token3:
		case (int)emGOODS_INDEX.gi_token4:
			if(mIndex == (int)emGOODS_INDEX.gi_token1)
			{
				// The daibi setter saves to prefs. The Umeng call reports the price with the third
				// argument in hundredths, so 6 becomes 600.
				sp.daibi += GH_ServerConfig.mTokenCount1;
				//增加法币
				Umeng.GA.Pay(6, Umeng.GA.PaySource.AppStore, 6.0 * 100);			
			}
			else if(mIndex == (int)emGOODS_INDEX.gi_token2)
			{
				sp.daibi += GH_ServerConfig.mTokenCount2;
				//增加法币
				Umeng.GA.Pay(10, Umeng.GA.PaySource.AppStore, 10.0 * 100);			
			}
			else if(mIndex == (int)emGOODS_INDEX.gi_token3)
			{
				sp.daibi += GH_ServerConfig.mTokenCount3;
				//增加法币
				Umeng.GA.Pay(20, Umeng.GA.PaySource.AppStore, 20.0 * 100);			
			}
			else
			{
				sp.daibi += GH_ServerConfig.mTokenCount4;
				//增加法币
				Umeng.GA.Pay(30, Umeng.GA.PaySource.AppStore, 30.0 * 100);			
			}
			// Mirrors the new balance to the local player, then refreshes the enter panel and
			// whichever buy panels are currently open.
			localPlayer.SetProperty(emPP.pp_daibi, sp.daibi);
			GH_GamePanelEnter.Instance().UpdateText();
			GH_PanelBuyLife1 scriptBuyLife1 = null;
			GameObject buyLife1 = null;
			if(GH_UIManager.Get("_PanelBuyLife1", ref buyLife1, false, emUIArea.mid_center))
			{
				scriptBuyLife1 = buyLife1.GetComponent<GH_PanelBuyLife1>();
				scriptBuyLife1.RefreshToken();
			}
			GameObject panelItemBuy = null;
			if(GH_UIManager.Get("_PanelItemBuy", ref panelItemBuy, false, emUIArea.mid_center))
			{
				GH_PanelItemBuy scriptItemBuy = null;
				scriptItemBuy = panelItemBuy.GetComponent<GH_PanelItemBuy>();
				scriptItemBuy.RefreshToken();
			}
			break;
		case 5:
			//增加法币
			Umeng.GA.Pay(4, Umeng.GA.PaySource.AppStore, 4.0 * 100);
			// Granted only if Init created the item entry. Otherwise the payment is still reported
			// to analytics, but no item is added.
			if(sp.GetItemInfo(8004, ref ii))
			{
				ii.mItemCount++;
				// SetItemCount persists the incremented count, and the local player's map is kept
				// in step for the skill panel.
				sp.SetItemCount(8004, ii.mItemCount);
				localPlayer.mMapItemCount[8004] = ii.mItemCount;
				GH_GameObject_Ref.instance.mPanelSkill.GetComponent<GH_PanelSkillItem>().UpdateItemCount();
			}
			break;
		case 6:
			//增加法币
			Umeng.GA.Pay(4, Umeng.GA.PaySource.AppStore, 4.0 * 100);
			if(sp.GetItemInfo(8005, ref ii))
			{
				ii.mItemCount++;
				sp.SetItemCount(8005, ii.mItemCount);
				localPlayer.mMapItemCount[8005] = ii.mItemCount;
				GH_GameObject_Ref.instance.mPanelSkill.GetComponent<GH_PanelSkillItem>().UpdateItemCount();
			}
			break;
		case 7:
			//增加法币
			Umeng.GA.Pay(6, Umeng.GA.PaySource.AppStore, 6.0 * 100);
			if(sp.GetItemInfo(8000, ref ii))
			{
				ii.mItemCount++;
				sp.SetItemCount(8000, ii.mItemCount);
				localPlayer.mMapItemCount[8000] = ii.mItemCount;
				GH_GameObject_Ref.instance.mPanelSkill.GetComponent<GH_PanelSkillItem>().UpdateItemCount();
			}
			break;
		case 8:
			//增加法币
			Umeng.GA.Pay(8, Umeng.GA.PaySource.AppStore, 8.0 * 100);
			if(sp.GetItemInfo(8001, ref ii))
			{
				ii.mItemCount++;
				sp.SetItemCount(8001, ii.mItemCount);
				localPlayer.mMapItemCount[8001] = ii.mItemCount;
				GH_GameObject_Ref.instance.mPanelSkill.GetComponent<GH_PanelSkillItem>().UpdateItemCount();
			}
			break;
		case 9:
			//增加法币
			Umeng.GA.Pay(8, Umeng.GA.PaySource.AppStore, 8.0 * 100);
			if(sp.GetItemInfo(8003, ref ii))
			{
				ii.mItemCount++;
				sp.SetItemCount(8003, ii.mItemCount);
				localPlayer.mMapItemCount[8003] = ii.mItemCount;
				GH_GameObject_Ref.instance.mPanelSkill.GetComponent<GH_PanelSkillItem>().UpdateItemCount();
			}
			break;
		case 10:
			//增加法币
			Umeng.GA.Pay(8, Umeng.GA.PaySource.AppStore, 8.0 * 100);
			if(sp.GetItemInfo(8002, ref ii))
			{
				ii.mItemCount++;
				sp.SetItemCount(8002, ii.mItemCount);
				localPlayer.mMapItemCount[8002] = ii.mItemCount;
				GH_GameObject_Ref.instance.mPanelSkill.GetComponent<GH_PanelSkillItem>().UpdateItemCount();
			}
			break;
		case (int)GH_GameDefine.emItemSpecialID.newbieGift://新手大礼包购买成功
			// The setter saves the cleared flag, so the gift offer stays hidden in later sessions.
			GH_ServerPlayer.Instance().newbieGifeFlag = 0;
			//增加法币
			Umeng.GA.Pay(15, Umeng.GA.PaySource.AppStore, 15.0 * 100);
			if(sp.GetItemInfo((int)GH_GameDefine.emItemSpecialID.bag, ref ii))
			{
				ii.mItemCount += 5;
				sp.SetItemCount((int)GH_GameDefine.emItemSpecialID.bag, ii.mItemCount);
				localPlayer.mMapItemCount[(int)GH_GameDefine.emItemSpecialID.bag] = ii.mItemCount;
			}
			if(sp.GetItemInfo((int)GH_GameDefine.emItemSpecialID.shit, ref ii))
			{
				ii.mItemCount += 5;
				sp.SetItemCount((int)GH_GameDefine.emItemSpecialID.shit, ii.mItemCount);
				localPlayer.mMapItemCount[(int)GH_GameDefine.emItemSpecialID.shit] = ii.mItemCount;
			}
			if(sp.GetItemInfo((int)GH_GameDefine.emItemSpecialID.delete, ref ii))
			{
				ii.mItemCount += 5;
				sp.SetItemCount((int)GH_GameDefine.emItemSpecialID.delete, ii.mItemCount);
				localPlayer.mMapItemCount[(int)GH_GameDefine.emItemSpecialID.delete] = ii.mItemCount;
			}
			if(sp.GetItemInfo((int)GH_GameDefine.emItemSpecialID.goon, ref ii))
			{
				ii.mItemCount += 5;
				sp.SetItemCount((int)GH_GameDefine.emItemSpecialID.goon, ii.mItemCount);
				localPlayer.mMapItemCount[(int)GH_GameDefine.emItemSpecialID.goon] = ii.mItemCount;
			}
			// The 500 are added both to the saved server value and, through IncreaseDaibi, to the
			// local player.
			sp.daibi += 500;
			localPlayer.IncreaseDaibi(500);
			GH_GameObject_Ref.instance.mButtonNewbieGift.SetActive(false);
			GH_GamePanelEnter.Instance().UpdateText();
			break;
		case (int)GH_GameDefine.emItemSpecialID.levelContinue: //关卡续命
			// The cleared flag is saved, the goon item gets 5 more, and the popup is shown again.
			GH_ServerPlayer.Instance().levelContinueFlag = 0;
			//增加法币
			Umeng.GA.Pay(2, Umeng.GA.PaySource.AppStore, 2 * 100);
			if(sp.GetItemInfo((int)GH_GameDefine.emItemSpecialID.goon, ref ii))
			{
				ii.mItemCount += 5;
				sp.SetItemCount((int)GH_GameDefine.emItemSpecialID.goon, ii.mItemCount);
				localPlayer.mMapItemCount[(int)GH_GameDefine.emItemSpecialID.goon] = ii.mItemCount;
				GH_GameObject_Ref.instance.mPanelPopup.GetComponent<GH_PanelPopup>().DoShow();
			}
			break;
		case 11: //金条满足目标
			Umeng.GA.Pay(6, Umeng.GA.PaySource.AppStore, 6 * 100);
			// The reward depends on why the last popup opened. Out of steps gives 6 more steps,
			// out of time gives 25 more time, and the overtile case clears two bottom rows; each
			// path then resumes play.
			switch(GH_PanelPopup.mLastType)
			{
			case emPopupType.pt_step: 
				GH_DropLevelLimit.instance.AddStep(6);
				GH_GameObject_Ref.instance.mPanelPopup.SetActive(false);
				// Clearing onFinishedFlag and calling RandomNext lets the round continue.
				GH_GameStageDropDriver.onFinishedFlag = false;
				GH_GameStageDropDriver.instance.RandomNext();
				GH_GameStageDropDriver.mUseItem = true;
				break;
			case emPopupType.pt_time: 
				GH_DropLevelLimit.instance.AddTime(25);
				GH_GameStageDropDriver.mTimeUp = false;
				GH_GameObject_Ref.instance.mPanelPopup.SetActive(false);
				GH_GameStageDropDriver.onFinishedFlag = false;
				GH_GameStageDropDriver.instance.RandomNext();
				// The level timer is turned back on only for timed levels.
				if(GH_DropLevelLimit.instance.timeLevel)
				{
					GH_DropLevelLimit.instance.enableTime = true;
				}
				GH_GameStageDropDriver.mUseItem = true;
				break;
			case emPopupType.pt_overtile:
				GH_GameStageDropDriver.instance.DoRowClearBottom(2);
				GH_GameObject_Ref.instance.mPanelPopup.SetActive(false);
				GH_GameStageDropDriver.onFinishedFlag = false;
				if(GH_DropLevelLimit.instance.timeLevel)
				{
					GH_DropLevelLimit.instance.enableTime = true;
				}
				GH_GameStageDropDriver.mUseItem = true;
				break;
			}
			GH_GameObject_Ref.instance.mPanelPopup.GetComponent<GH_PanelPopup>().Hide();
			break;
		// Nothing is granted, but the success tip below is still shown.
		case 13: //每日初始道具
			break;
		default:
			// Any other index shows a failure tip and returns before the success tip.
			GH_PopTips.Show("购买失败", 0.75f);
			return;
		}
		GH_ObjDefine odBuySuccess = null; 
		// The success text comes from object definition 90001; nothing is shown if that definition
		// is not found.
		if(GH_ObjDefineManager.instance.Get(90001, ref odBuySuccess))
		{
			GH_PopTips.Show(odBuySuccess.mDesc, 0.75f);
		}
	}
	
	//充值失败后
	public static void HandlerFailure()
	{
	}
}
