/*
 * Lower-left buttons: shop asks the server for shop status; backpack shows the backpack if its
 * panel has that component.
 */
using UnityEngine;

//类说明：左下角显示界面
public class GH_PanelLowerLeft : MonoBehaviour 
{	
	void Start ()
	{		
	}
	
	void Update ()
	{		
	}
	
	//点击商城
	void OnClickShangCheng ()
	{
		//发送获取商城信息请求
		Net_Post.OnApplyShopStatusInfo ();		
	}
	
	
	void OnClickBeiBao ()
	{
	    GameBackpack back = GH_GameObject_Ref.instance.mPanelBeiBao.GetComponent<GameBackpack>();
	    if (back != null)
	    {
            back.Show();            
	    }		
	}		
}
