using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class Recorder : MonoBehaviour
{
    public List<string> mCalls = new List<string>();

    void OnEnd() { mCalls.Add("OnEnd@" + Time.time.ToString("0.00")); }
}

public class ComponentTests
{
    [Fact]
    public void ATweenSendsItsEndMessageOnceAfterDelayAndDurationAndRunsBackAndResets()
    {
        GameHost.Boot();
        GameObject go = new GameObject("tweened");
        Recorder rec = new GameObject("receiver").AddComponent<Recorder>();
        GH_TweenPosition tween = go.AddComponent<GH_TweenPosition>();
        tween.enabled = false;
        tween.from = new Vector3(0, 0, 0);
        tween.to = new Vector3(100, 50, 0);
        tween.delay = 0.1f;
        tween.duration = 0.5f;
        tween.eventReceiver = rec.gameObject;
        tween.callWhenFinished = "OnEnd";
        Engine.Step();
        tween.Play(true);
        Engine.Run(0.56f);
        Assert.Empty(rec.mCalls);
        Engine.Run(0.1f);
        Assert.Single(rec.mCalls);
        Assert.Equal(new Vector3(100, 50, 0), go.transform.localPosition);
        Engine.Run(1f);
        Assert.Single(rec.mCalls);

        tween.Play(false);
        Engine.Run(0.7f);
        Assert.Equal(2, rec.mCalls.Count);
        Assert.Equal(Vector3.zero, go.transform.localPosition);

        tween.Play(true);
        Engine.Run(0.3f);
        tween.Reset();
        Assert.Equal(Vector3.zero, go.transform.localPosition);
    }

    [Fact]
    public void AFlyingSpriteReportsItsIndexAndValueOnLanding()
    {
        GameHost.Boot();
        GameObject template = new GameObject("bezier");
        template.AddComponent<tk2dSprite>();
        template.AddComponent<GH_BezierMovingSprite>();
        template.SetActive(false);
        GH_GameObjectAllocater pool = new GH_GameObjectAllocater(GH_AllocaterName.BezierSprite);
        pool.func = new GH_GOM_Func_BezierSprite();
        pool.func.template = template;
        pool.func.attachTo = new GameObject("pool");
        GH_GameObjectManager.Instance().AddAllocater(pool);
        GH_GameObjectManager.Instance().Update(GH_AllocaterName.BezierSprite, template, pool.func.attachTo);
        List<string> landed = new List<string>();
        GH_BezierMovingSprite.mMovingEndDelegate = (index, value) => landed.Add(index + ":" + value);

        GH_BezierSpriteEffect.LuanchRandom(2, 30, new Vector3(0, 0, 0), new Vector3(200, 100, 0), 0.3f, Color.white, "star", 0.5f);
        Engine.Run(0.4f);
        Assert.Empty(landed);
        Engine.Run(0.2f);
        Assert.Equal(new[] { "2:30" }, landed);
    }

    [Fact]
    public void ARefreshedSlidingGridKeepsItsPagesAndLeavesARemovedLastPageForTheNewOne()
    {
        GameHost.Boot();
        GameObject cell = new GameObject("cell");
        cell.AddComponent<GH_GridItem>();
        GH_DataGrid grid = new GameObject("grid").AddComponent<GH_DataGrid>();
        grid.contentSize = new Vector2(200, 100);
        grid.itemSize = new Vector2(100, 100);
        grid.horItemCount = 2;
        grid.verItemCount = 1;
        grid.itemPrefab = cell;
        grid.turnPageOneByOne = true;
        System.Collections.ArrayList items = new System.Collections.ArrayList { 0, 1, 2, 3, 4 };
        grid.DataProvider = items;
        grid.RefreshView();
        Assert.Equal(4, grid.TotalPage);

        grid.nextPage();
        grid.nextPage();
        grid.nextPage();
        items.RemoveRange(0, 2);
        grid.RefreshView();
        Assert.Equal(2, grid.CurrentPage);
        Assert.Equal(3, grid.GetItem(0).GetComponent<GH_GridItem>().Data);
    }
}
