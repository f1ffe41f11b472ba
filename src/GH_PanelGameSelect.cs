/*
 * Pages the level-select screen left and right between big levels. Each turn moves the level strip
 * by 620 units and the position marker by 69 units the other way, then updates the page index and
 * refreshes the page title and star count. The page index is static, so every instance shares it
 * and it keeps its value when the panel is recreated.
 */
using UnityEngine;

//类说明：点击“开始游戏”的挑选关卡的面板，可以左右翻动挑选
public class GH_PanelGameSelect : MonoBehaviour
{
	public GameObject mPointSprite;										  //位置标志
	public GameObject mLevelContent;									  //容器
	public static int mPageIndex = 0; 									  //当前关卡大关索引
	public EasyFontTextMesh mPageText;									  //显示当前关卡名字
    public EasyFontTextMesh mLevelStarNum;                                //显示当前关卡获得的星星数
									  
	void Start()
	{
	}

	// Where a page turn still running takes go, else where go is: a turn made during another lands on a page.
	Vector3 TweenEnd(GameObject go)
	{
		GH_TweenPosition tween = go.GetComponent<GH_TweenPosition>();
		return (tween != null && tween.enabled) ? tween.to : go.transform.localPosition;
	}

	//向右翻动
	void PageNext()
	{
		//已经是最后一页，无法翻动
		if(mPageIndex + 1 >= GH_GameEnterUILevelConfig.Instance().GetBigLevelCount())
		{
			// The last valid page is the configured count minus one.
			return;
		}
		//一页翻动620像素大小
		GH_TweenPosition.Begin (mLevelContent, 0.1f, TweenEnd(mLevelContent) + new Vector3(-620,0,0));
		//位置标志右移69
		GH_TweenPosition.Begin (mPointSprite, 0.1f, TweenEnd(mPointSprite) + new Vector3(69,0,0));
		//当前大关索引自增
		++mPageIndex;
		//获得大关信息，设置当前关卡名和玩家在该关卡获得的星星数
		GH_UILevelInfo uiLevel = GH_GameEnterUILevelConfig.Instance ().GetUILevelInfoById (mPageIndex + 1);
		// The config lookup is 1-based while mPageIndex starts at 0, so page 0 reads big level 1.
		mPageText.Text = uiLevel.mBigLevelName;
		// Each small level in the inclusive range can give 3 stars; small levels 1 to 15 give 15*3
		// = 45.
		int maxStars = (uiLevel.mSmallLevelEnd - uiLevel.mSmallLevelStart + 1)*3;
		//如果该关卡没有被打过，本地服务器记录不到，就显示0颗星
		if(GH_GamePanelEnter.Instance().GetListBigLevelStar().Count <= mPageIndex)
		{
			mLevelStarNum.Text = 0 + "/" + maxStars;	
		}
		else
		{
			mLevelStarNum.Text = GH_GamePanelEnter.Instance().GetListBigLevelStar()[mPageIndex].mStar + "/" + maxStars;
		}
	}

	//向左翻动
	void PagePre()
	{
		//已经到了第一页，无法翻页
		if(mPageIndex - 1 < 0)
		{
			return;
		}
		//一页翻动620像素大小
		GH_TweenPosition.Begin (mLevelContent, 0.1f, TweenEnd(mLevelContent) + new Vector3(620,0,0));
		//位置标志位置更新
		GH_TweenPosition.Begin (mPointSprite, 0.1f, TweenEnd(mPointSprite) + new Vector3(-69,0,0));
		//当前大关索引自减
		--mPageIndex;
		//获得大关信息，设置当前关卡名和玩家在该关卡获得的星星数
		GH_UILevelInfo uiLevel = GH_GameEnterUILevelConfig.Instance ().GetUILevelInfoById (mPageIndex + 1);
		mPageText.Text = uiLevel.mBigLevelName;
		int maxStars = (uiLevel.mSmallLevelEnd - uiLevel.mSmallLevelStart + 1)*3;
		if(GH_GamePanelEnter.Instance().GetListBigLevelStar().Count > mPageIndex)
		{
			mLevelStarNum.Text = GH_GamePanelEnter.Instance().GetListBigLevelStar()[mPageIndex].mStar + "/" + maxStars;
		}
		else
		{
			mLevelStarNum.Text = 0 + "/" + maxStars;	
		}
	}
}
