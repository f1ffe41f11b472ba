// The start-up and the level map, played through the example host as a player would.
using System;
using System.IO;
using Xunit;

/// <summary>
/// Each test runs a script of host commands (wait, click, hover, show) through GameHost.Play and
/// checks the text it prints; GameHost.Part cuts out what follows one show command, so a check can
/// look at the right part of the output.
/// </summary>
public class MapTests
{
    // A data folder holding the simulated server's saved player: level 3 reached, 3 and 2 stars on levels 1 and 2,
    // 50 tokens, 29 lives, the last life added `back` seconds ago (the game's clock: local seconds since 1970).
    static string SavedPlayer(int back)
    {
        // Each call makes a new folder, so a test's saved player never reaches another test's
        // session.
        string data = GameHost.NewDataFolder();
        // The time is rounded to whole seconds and `back` is then taken off, so SavedPlayer(700)
        // writes a lastRefreshTime 700 seconds before this moment.
        int now = (int)Math.Round((DateTime.Now - TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0, 0))).TotalSeconds, MidpointRounding.AwayFromZero);
        // Each line is a key, a tab and a value; 3 and 2 stars add up to the 5 that the map tests
        // expect on the HUD and on the first chapter.
        File.WriteAllText(Path.Combine(data, "playerprefs.txt"), "currentLevelId\t3\nlevel_star_1\t3\nlevel_star_2\t2\n" +
            "level_maxscore_1\t3200\nlevel_maxscore_2\t2100\ndaibi\t50\nlife\t29\nlastRefreshTime\t" + (now - back) + "\n");
        return data;
    }

    /// <summary>
    /// The half-second wait after opening the tray comes before any click on the tray's items.
    /// </summary>
    const string Tray = "click UIRoot/LowerRight/Option\nwait 0.5\n";
    /// <summary>
    /// Opening the exit panel goes through the tray, so this script starts with Tray.
    /// </summary>
    const string ExitPanel = Tray + "click UIRoot/LowerRight/Tray/TuiChu\nwait 0.1\n";

    [Fact]
    public void StartRunsTheLoadingBarToTheMap()
    {
        // The first show catches the loading bar at some percentage; after three seconds the Login
        // object is gone and a fresh data folder shows full life.
        string output = GameHost.Play("show Login/Scale\nwait 3\nshow Login\nshow UIRoot/UpperLeft/GameEnter/Life");
        Assert.Matches("Scale \"[0-9]+%\"", GameHost.Part(output, "show Login/Scale"));
        Assert.Contains("no object Login", output);
        Assert.Contains("Life \"30/30\"", output);
    }

    [Fact]
    public void TheLoadingScreenHoldsTheFirstQuitAndClosesOnTheNext()
    {
        GameHost.Boot();
        // A single Step lets the loaded login scene start before any quit is sent.
        UnityEngine.Application.LoadLevel("login");
        UnityEngine.Engine.Step();
        // The first quit during loading is held, so HasQuit stays false after the next step.
        UnityEngine.Application.Quit();
        UnityEngine.Engine.Step();
        Assert.False(UnityEngine.Engine.HasQuit);
        UnityEngine.Application.Quit();
        UnityEngine.Engine.Step();
        Assert.True(UnityEngine.Engine.HasQuit);
    }

    [Fact]
    public void LoginShowsTheSavedPlayerWithTheLifeRecoveredSinceItsLastRefresh()
    {
        // 29 lives with the last refresh 700 seconds back: the HUD asserts 30/30 and a hidden
        // timer, so the missing life has come back.
        string output = GameHost.Play("wait 3\nshow UIRoot/UpperLeft/GameEnter\nshow DragMap/Items", SavedPlayer(700));
        string hud = GameHost.Part(output, "show UIRoot/UpperLeft/GameEnter");
        Assert.Contains("Life \"30/30\"", hud);
        Assert.Contains("LifeTime (hidden)", hud);
        Assert.Contains("Token \"50\"", hud);
        Assert.Contains("Star \"5\"", hud);
        string map = GameHost.Part(output, "show DragMap/Items");
        // Level 3 is the level reached and shows the open entry; Level 4, one past it, shows the
        // locked entry.
        Assert.Contains("Level3\n    Entry [level_enter_2]", map);
        Assert.Contains("Level4\n    Entry [level_enter_locked]", map);
        // Level 2 has 2 stars, so Star1 and Star2 use the filled sprite, Star3 the background one,
        // and its lock is hidden.
        Assert.Contains("Level2\n    Entry [level_enter_2]\n      Text \"2\"\n      Lock (hidden) [level_lock]\n" +
            "      Star1 [level_enter_star_2]\n      Star2 [level_enter_star_2]\n      Star3 [level_enter_starbg_2]", map);
    }

    [Fact]
    public void TheMapRefusesALevelNotReachedAndALockedOneAndOpensAnOpenOne()
    {
        // Level 5 lies past the level reached (3), so its entry's collider is off; Level 1 opens
        // the level-start panel.
        string output = GameHost.Play("wait 3\nclick DragMap/Items/Level5/Entry\n" +
            "click DragMap/Items/Level1/Entry\nwait 0.1\nshow UIRoot/MiddleCenter", SavedPlayer(100));
        Assert.Contains("cannot click DragMap/Items/Level5/Entry: its collider is disabled", output);
        Assert.Contains("_PanelLevelPre(Clone)", GameHost.Part(output, "show UIRoot/MiddleCenter"));

        string data = SavedPlayer(100);
        // A second currentLevelId row is added; the checks below rely on level 4 being reached, so
        // this row replaces the 3 written earlier.
        File.AppendAllText(Path.Combine(data, "playerprefs.txt"), "currentLevelId\t4\n");
        output = GameHost.Play("wait 3\nshow DragMap/Items/Level4/Entry/Lock\nclick DragMap/Items/Level4/Entry\nwait 0.1\nshow UIRoot/MiddleCenter", data);
        // A level that is reached but still locked opens the unlock panel and never the
        // level-start panel.
        Assert.Contains("Lock [level_lock]", output);
        Assert.Contains("_PanelUnlockLevel(Clone)", GameHost.Part(output, "show UIRoot/MiddleCenter"));
        Assert.DoesNotContain("_PanelLevelPre", output);
    }

    [Fact]
    public void MusicSwitchesOffAndTheChoiceIsKeptAfterQuitting()
    {
        string data = GameHost.NewDataFolder();
        // Both tray items are toggled, then the game is quit through the exit panel; the
        // one-second wait lets the quit finish so the choices are stored in `data`.
        GameHost.Play("wait 3\n" + Tray + "click UIRoot/LowerRight/Tray/YinYue\nclick UIRoot/LowerRight/Tray/YinXiao\n" +
            "click UIRoot/LowerRight/Tray/TuiChu\nwait 0.1\nclick UIRoot/MiddleCenter/PanelExit/MainSceneInfo/TuiChu\nwait 1", data);
        // The second session shares the folder, shows the tray as it was restored, then clicks
        // YinYue once more.
        string output = GameHost.Play("wait 3\n" + Tray + "show UIRoot/LowerRight/Tray\nclick UIRoot/LowerRight/Tray/YinYue\nshow UIRoot/LowerRight/Tray/YinYue", data);
        // The `_1` sprites are the toggled state that survived the restart; one click on YinYue
        // gives back its plain sprite.
        Assert.Contains("YinYue [lr_yinyue_1]\n  YinXiao [lr_yinxiao_1]", GameHost.Part(output, "show UIRoot/LowerRight/Tray"));
        Assert.Contains("YinYue [lr_yinyue]", GameHost.Part(output, "show UIRoot/LowerRight/Tray/YinYue"));
    }

    [Fact]
    public void ExitPanelOpensThePlayerIdAndTheHelpWithItsTabsAndQuits()
    {
        const string help = "UIRoot/MiddleCenter/_PanelHelp(Clone)";
        // The script opens ZiXun, closes its panel with a click, opens the help panel and its
        // Goals tab and turns one page, closes it, and then quits.
        string output = GameHost.Play("wait 3\n" + ExitPanel + "click UIRoot/MiddleCenter/PanelExit/MainSceneInfo/ZiXun\nwait 0.1\n" +
            "show UIRoot/MiddleCenter/_PanelCustom(Clone)\nclick UIRoot/MiddleCenter/_PanelCustom(Clone)\nwait 0.1\n" +
            ExitPanel + "click UIRoot/MiddleCenter/PanelExit/MainSceneInfo/Help\nwait 0.1\nclick " + help + "/Goals\nwait 0.1\n" +
            "click " + help + "/Next\nwait 0.1\nshow " + help + "\nclick " + help + "/Close\nwait 0.1\nshow UIRoot/MiddleCenter\n" +
            ExitPanel + "click UIRoot/MiddleCenter/PanelExit/MainSceneInfo/TuiChu\nwait 1\nshow UIRoot");
        Assert.Contains("Ver \"版本号：1.0.0\"", GameHost.Part(output, "show UIRoot/MiddleCenter/_PanelCustom(Clone)", 3));
        string page = GameHost.Part(output, "show " + help);
        // One Next from the first page gives page 2 of 9.
        Assert.Contains("CurrentPage \"2\"\n  TotalPage \"9\"", page);
        Assert.Contains("Goals\n    on [help_tab_goals_on]\n    off (hidden) [help_tab_goals_off]\n    text1 (hidden) [help_goals_1]\n    text2 [help_goals_2]", page);
        // The newbie gift panel is removed from the text first, so the check finds no other panel
        // left open in MiddleCenter once help is closed.
        Assert.DoesNotContain("_Panel", GameHost.Part(output, "show UIRoot/MiddleCenter").Replace("_PanelNewbieGift", ""));
        // Quitting ends the script, so the last show never prints its echo.
        Assert.DoesNotContain("> show UIRoot\n", output);
    }

    [Fact]
    public void ChapterPagesShowEachChapterWithItsStars()
    {
        const string s = "UIRoot/MiddleCenter/PanelGameSelect";
        // Next goes to the second chapter; Next then Pre returns to the first; clicking Big on
        // chapter 1 swaps its content.
        string output = GameHost.Play("wait 3\nclick " + s + "/Next\nwait 0.2\nshow " + s + "\nclick " + s + "/Next\nclick " + s + "/Pre\nwait 0.2\nshow " + s +
            "\nclick " + s + "/Content/Chapter1/Big\nwait 0.5\nshow " + s + "/Content/Chapter1", SavedPlayer(100));
        Assert.Contains("PageName \"第二章\"\n  StarNum \"0/9\"", GameHost.Part(output, "show " + s));
        // The search starts at the Pre click, so the earlier show of the second chapter can't
        // satisfy this check.
        Assert.Contains("PageName \"第一章\"\n  StarNum \"5/9\"", output.Substring(output.IndexOf("click " + s + "/Pre", StringComparison.Ordinal)));
        // After Big, the small level list is hidden and the rank is shown.
        Assert.Contains("Small (hidden) [chapter_1_levels]\n  Rank [chapter_rank]", GameHost.Part(output, "show " + s + "/Content/Chapter1"));
    }

    [Fact]
    public void AButtonsTipShowsOnHoverAndHidesWhenThePointerLeaves()
    {
        // Hovering the sign-in button shows its tip; moving to the login button leaves the tip
        // hidden on the second show.
        string output = GameHost.Play("wait 3\nhover UIRoot/UpperRight/ButtonSignin\nshow UIRoot/MouseTips\nhover UIRoot/UpperRight/ButtonLogin\nshow UIRoot/MouseTips");
        Assert.Contains("MouseTips\n  BG [tips_bg]\n  Text \"每日签到\"", output);
        Assert.Contains("> show UIRoot/MouseTips\nMouseTips (hidden)", output);
    }
}
