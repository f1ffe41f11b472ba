/*
 * Unit tests of single game components, run on the simulated engine. Each test calls
 * GameHost.Boot, builds its objects by hand, moves time on with Engine.Step or Engine.Run, and
 * then checks positions, active flags, callbacks or counters. Recorder catches a tween's finish
 * message by name and logs the game time of each call. The flying-sprite test registers a pooled
 * template with GH_GameObjectManager before anything is launched. The grid test changes its data
 * list between two RefreshView calls.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Receives the tween's finish message by its method name and logs each OnEnd call with Time.time
/// to two decimals, so the number of entries is the number of messages.
/// </summary>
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
        // Timing counts from Play, after one engine step, and the end message is due at delay plus
        // duration: 0.1 + 0.5 = 0.6 s.
        Engine.Step();
        tween.Play(true);
        // At 0.56 s the message has not come; by 0.66 s it has, and the object sits at the end
        // point.
        Engine.Run(0.56f);
        Assert.Empty(rec.mCalls);
        Engine.Run(0.1f);
        Assert.Single(rec.mCalls);
        Assert.Equal(new Vector3(100, 50, 0), go.transform.localPosition);
        // A further second must not send the message again.
        Engine.Run(1f);
        Assert.Single(rec.mCalls);

        // The backward run gets 0.7 s, more than 0.6, to return to from and send the second
        // message.
        tween.Play(false);
        Engine.Run(0.7f);
        Assert.Equal(2, rec.mCalls.Count);
        Assert.Equal(Vector3.zero, go.transform.localPosition);

        tween.Play(true);
        Engine.Run(0.3f);
        // Reset in the middle of a run puts the object back at from, (0,0,0).
        tween.Reset();
        Assert.Equal(Vector3.zero, go.transform.localPosition);
    }

    [Fact]
    public void AFlyingSpriteReportsItsIndexAndValueOnLanding()
    {
        GameHost.Boot();
        // The template the pool builds from is inactive and carries the sprite and mover
        // components.
        GameObject template = new GameObject("bezier");
        template.AddComponent<tk2dSprite>();
        template.AddComponent<GH_BezierMovingSprite>();
        template.SetActive(false);
        GH_GameObjectAllocater pool = new GH_GameObjectAllocater(GH_AllocaterName.BezierSprite);
        pool.func = new GH_GOM_Func_BezierSprite();
        pool.func.template = template;
        pool.func.attachTo = new GameObject("pool");
        // The allocator is registered under GH_AllocaterName.BezierSprite and updated with the
        // template and parent before anything is launched.
        GH_GameObjectManager.Instance().AddAllocater(pool);
        GH_GameObjectManager.Instance().Update(GH_AllocaterName.BezierSprite, template, pool.func.attachTo);
        List<string> landed = new List<string>();
        // The static delegate is the landing report, and each landing adds "index:value".
        GH_BezierMovingSprite.mMovingEndDelegate = (index, value) => landed.Add(index + ":" + value);

        // The 2 and 30 come back as the single landing's index and value: nothing lands by 0.4 s,
        // and exactly one lands by 0.6 s.
        GH_BezierSpriteEffect.LuanchRandom(2, 30, new Vector3(0, 0, 0), new Vector3(200, 100, 0), 0.3f, Color.white, "star", 0.5f);
        Engine.Run(0.4f);
        Assert.Empty(landed);
        Engine.Run(0.2f);
        Assert.Equal(new[] { "2:30" }, landed);
    }

    [Fact]
    public void TheLaunchedStarsShareTheWholeScore()
    {
        GameHost.Boot();
        GH_SA_StarLauncher launcher = new GameObject("launcher").AddComponent<GH_SA_StarLauncher>();
        launcher.mStar = new GH_TweenPosition[3];
        for (int i = 0; i < 3; i++)
        {
            launcher.mStar[i] = new GameObject("star").AddComponent<GH_TweenPosition>();
            launcher.mStar[i].gameObject.AddComponent<GH_SA_Star>();
        }
        // 10 does not split evenly over three stars, so the shares must carry the remainder: 3+3+3
        // would fail, while any split that sums to 10 passes.
        GH_SA_StarLauncher.mTotalScore = 10;
        launcher.Play();
        int total = 0;
        foreach (GH_TweenPosition star in launcher.mStar)
            total += star.GetComponent<GH_SA_Star>().mScoreTemp;
        Assert.Equal(10, total);
    }

    [Fact]
    public void ADecalEnabledAgainWhileFadingStaysForItsLifetime()
    {
        GameHost.Boot();
        GH_SpriteDecal decal = new GameObject("decal").AddComponent<GH_SpriteDecal>();
        decal.enableDecal = true;
        Engine.Run(0.7f);
        // The second enable comes 0.7 s into the first showing, and 1.2 s later, 1.9 s from the
        // start, the decal must still be active.
        decal.enableDecal = true;
        Engine.Run(1.2f);
        Assert.True(decal.gameObject.activeSelf);
    }

    [Fact]
    public void AMapMarkerOnTheLastLevelStaysThereWhenAskedToMoveOn()
    {
        GameHost.Boot();
        GH_DragMap map = new GameObject("map").AddComponent<GH_DragMap>();
        map.mItemsRoot = new GameObject[] { new GameObject("level1"), new GameObject("level2") };
        map.mTweener = new GameObject("marker").AddComponent<GH_TweenPosition>();
        // There is no level 3 among the two roots, so MoveToLevel(3) must leave the marker where
        // SetToLevel(2) put it, which the test expects at (0,0,-5).
        map.SetToLevel(2);
        map.MoveToLevel(3);
        Assert.Equal(new Vector3(0, 0, -5), map.mTweener.transform.position);
    }

    [Fact]
    public void APopupWithAnEmptyStyleSlotShowsItsType()
    {
        GameHost.Boot();
        new GameObject("limit").AddComponent<GH_DropLevelLimit>();
        GH_PanelPopup popup = new GameObject("popup").AddComponent<GH_PanelPopup>();
        GameObject failed = new GameObject("failed");
        GameObject time = new GameObject("time");
        // Slot 1 is null: ShowStyle must step over it, turn off the failure slot and turn on the
        // time slot.
        popup.mStyle = new GameObject[] { failed, null, time };
        // The empty arrays give ShowStyle's other lists nothing to toggle.
        popup.mNotEnoughJinDou = popup.mEnoughJinDou = new GameObject[0];
        popup.mItemRoot = new GH_PanelItemRoot[0];
        popup.ShowStyle(emPopupType.pt_time, true, false);
        Assert.False(failed.activeSelf);
        Assert.True(time.activeSelf);
    }

    [Fact]
    public void ARefreshedSlidingGridKeepsItsPagesAndLeavesARemovedLastPageForTheNewOne()
    {
        GameHost.Boot();
        GameObject cell = new GameObject("cell");
        cell.AddComponent<GH_GridItem>();
        GH_DataGrid grid = new GameObject("grid").AddComponent<GH_DataGrid>();
        // Two 100-wide cells fill the 200 by 100 content, so two items show at once.
        grid.contentSize = new Vector2(200, 100);
        grid.itemSize = new Vector2(100, 100);
        grid.horItemCount = 2;
        grid.verItemCount = 1;
        grid.itemPrefab = cell;
        grid.turnPageOneByOne = true;
        System.Collections.ArrayList items = new System.Collections.ArrayList { 0, 1, 2, 3, 4 };
        grid.DataProvider = items;
        // When pages turn one by one, each page starts one item later: 5 items with 2 shown give 5
        // - 2 + 1 = 4 pages.
        grid.RefreshView();
        Assert.Equal(4, grid.TotalPage);

        // Counting pages from 1, three turns reach the last page, page 4.
        grid.nextPage();
        grid.nextPage();
        grid.nextPage();
        // Removing rows 0 and 1 leaves 2, 3 and 4, so only 2 pages remain; the removed page 4
        // gives way to the new last page, 2, whose first cell shows 3.
        items.RemoveRange(0, 2);
        grid.RefreshView();
        Assert.Equal(2, grid.CurrentPage);
        Assert.Equal(3, grid.GetItem(0).GetComponent<GH_GridItem>().Data);
    }
}
