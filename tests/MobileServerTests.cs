// Sign-in, login reward, lucky wheel and level sync, each played in the example host against the mobile
// server stand-in, started here on a free loopback port; the game is pointed at it through its own `system` table,
// a copy in the data folder's version folder naming the stand-in's address.
using System;
using System.IO;
using StandIns;
using Xunit;

public class MobileServerTests : IDisposable
{
    const string Sign = "UIRoot/MiddleCenter/_PanelSign(Clone)";
    const string Reward = "UIRoot/MiddleCenter/_PanelLoginReward(Clone)";
    const string Wheel = "UIRoot/MiddleCenter/_PanelLuckyWheel(Clone)";
    const string Sync = "UIRoot/MiddleCenter/_PanelLevelSync(Clone)";

    /// <summary>
    /// Port 0 lets the system pick a free port; mServer.Url then holds the address actually used.
    /// </summary>
    private MobileServer mServer = MobileServer.Start("http://127.0.0.1:0/td/do");

    public void Dispose()
    {
        mServer.Dispose();
    }

    // A fresh data folder whose system table (GameHost's copy) names this stand-in; optional saved values.
    private string Data(string prefs = null)
    {
        string data = GameHost.NewDataFolder();
        // The game reads its address from this copy of the system table inside the version folder.
        string table = Path.Combine(data, GH_Application.mVersionBufferFolderName, "system.txt");
        string[] rows = File.ReadAllLines(table);
        string[] cells = rows[rows.Length - 1].Split('\t');
        cells[7] = mServer.Url;
        rows[rows.Length - 1] = string.Join("\t", cells);
        File.WriteAllText(table, string.Join("\n", rows) + "\n");
        // Without prefs the folder keeps whatever saved values GameHost gave it.
        if (prefs != null)
            File.WriteAllText(Path.Combine(data, "playerprefs.txt"), prefs);
        return data;
    }

    private void Today(int year, int month, int day)
    {
        DateTime date = new DateTime(year, month, day, 12, 0, 0);
        mServer.Clock = delegate { return date; };
    }

    private static int Count(string text, string part)
    {
        // Count splits on `part` and counts the pieces minus one; "a,b,a" split on "a" gives three
        // pieces, so it counts 2 matches.
        return text.Split(part).Length - 1;
    }

    [Fact]
    public void SigningInMarksTodayGrantsItsRewardOnceAndRefusesASecondTime()
    {
        Today(2026, 2, 10);
        string output = GameHost.Play("wait 3\nclick UIRoot/UpperRight/ButtonSignin\nwait 1\nshow " + Sign +
            "\nclick " + Sign + "/Signin\nwait 1\nshow " + Sign + "\nshow UIRoot/UpperLeft/GameEnter/Token\nclick " + Sign +
            "/Signin", Data());
        // shows[0] is the output before the first show; shows[i] holds the i-th show and
        // everything up to the next show, so the last click's refusal ends up in shows[3].
        string[] shows = output.Split("> show ");
        // February 2026 has 28 days, so the calendar has 28 marks for the date set above.
        Assert.Equal(28, Count(shows[1], "Mark [sign_mark]"));
        Assert.Contains("Count \"0\"", shows[1]);
        Assert.Contains("TodaySigned (hidden)", shows[1]);
        Assert.Contains("Count \"1\"", shows[2]);
        Assert.Contains("TodaySigned [sign_today_done]", shows[2]);
        Assert.Contains("Token \"10\"", shows[3]);
        Assert.Contains("cannot click " + Sign + "/Signin: its collider is disabled", shows[3]);
    }

    // The host's own stand-in (GameHost's data folder names a free port) keeps its players in the data folder.
    [Fact]
    public void ASignInIsKeptWhenTheHostStartsTheServerAgain()
    {
        string data = GameHost.NewDataFolder();
        GameHost.Play("wait 3\nclick UIRoot/UpperRight/ButtonSignin\nwait 1\nclick " + Sign + "/Signin\nwait 1", data);
        string output = GameHost.Play("wait 3\nclick UIRoot/UpperRight/ButtonSignin\nwait 1\nshow " + Sign + "/TodaySigned", data);
        Assert.Contains("TodaySigned [sign_today_done]", output);
    }

    [Fact]
    public void TheLoginRewardShowsTheDaysAndIsClaimedOnceADay()
    {
        string output = GameHost.Play("wait 3\nclick UIRoot/UpperRight/ButtonLogin\nwait 1\nshow " + Reward + "\nclick " + Reward +
            "/Item1\nwait 1\nshow " + Reward + "/Item1\nclick " + Reward + "/Item3\nshow UIRoot/UpperLeft/GameEnter/Token", Data());
        string[] shows = output.Split("> show ");
        Assert.Contains("Days \"1\"", shows[1]);
        Assert.Contains("Icon [icon_token]\n    Count \"x 10\"\n    Taken (hidden)", shows[1]);
        Assert.Contains("Taken [login_taken]", shows[2]);
        Assert.Contains("cannot click " + Reward + "/Item3: its collider is disabled", shows[2]);
        Assert.Contains("Token \"10\"", shows[3]);
    }

    [Fact]
    public void ALifeRewardAddsLivesAndNoTokens()
    {
        // A refresh time of now means no life comes back while the test runs, so 20 lives are
        // raised only by the reward.
        int now = (int)Math.Round((DateTime.Now - TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1))).TotalSeconds);
        string data = Data("life\t20\nlastRefreshTime\t" + now + "\n");
        Today(2026, 3, 1);
        // A login on 1 March counts as day one; the session on 2 March shows day two, where Item2
        // is a life reward that takes 20 lives to 22.
        GameHost.Play("wait 3\nclick UIRoot/UpperRight/ButtonLogin\nwait 1", data);
        Today(2026, 3, 2);
        string claimed = GameHost.Play("wait 3\nclick UIRoot/UpperRight/ButtonLogin\nwait 1\nshow " + Reward + "/Days\nclick " + Reward +
            "/Item2\nwait 1", data);
        string after = GameHost.Play("wait 3\nshow UIRoot/UpperLeft/GameEnter", data);
        Assert.Contains("Days \"2\"", claimed);
        Assert.Contains("Life \"22/30\"", after);
        Assert.Contains("Token \"0\"", after);
    }

    [Fact]
    public void TheWheelSpinsTodaysSpinsGrantsEachPrizeAndThenGreysOut()
    {
        // Each spin needs the eleven-second wait to end; after the first spin the button can still
        // be used, and after the second it is greyed and its collider is off.
        string output = GameHost.Play("wait 3\nclick UIRoot/UpperRight/ButtonLucky\nwait 1\nshow " + Wheel + "/Start\nclick " + Wheel +
            "/Start\nwait 11\nshow " + Wheel + "/EndEffect\nshow " + Wheel + "/Start\nshow UIRoot/UpperLeft/GameEnter/Token\nwait 3\nclick " +
            Wheel + "/Start\nwait 11\nshow " + Wheel + "/Start\nclick " + Wheel + "/Start", Data());
        string[] shows = output.Split("> show ");
        Assert.Contains("Check (hidden)", shows[1]);
        Assert.Contains("Prize [icon_token]\n    Count \"50\"", shows[2]);
        Assert.Contains("Check (hidden)", shows[3]);
        Assert.Contains("Token \"50\"", shows[4]);
        Assert.Contains("Check [wheel_check]", shows[5]);
        Assert.Contains("cannot click " + Wheel + "/Start: its collider is disabled", shows[5]);
    }

    [Fact]
    public void RecordsAheadLocallyGoUpAndAreOfferedToAPlayerBehindWhoTakesThem()
    {
        // The first session holds local records ahead of the server and sends them up; the second,
        // with a new folder, is behind the server.
        GameHost.Play("wait 3", Data("currentLevelId\t3\nlevel_star_1\t3\nlevel_maxscore_1\t500\nlevel_star_2\t2\nlevel_maxscore_2\t300\n"));
        string output = GameHost.Play("wait 3\nshow " + Sync + "\nclick " + Sync + "/Confirm\nwait 1\nshow UIRoot/UpperLeft/GameEnter/Star" +
            "\nshow DragMap/Items/Level3/Entry/Lock\nshow " + Sync, Data());
        string[] shows = output.Split("> show ");
        // The offer names the saved level 3; confirming gives 5 stars, unlocks Level 3, and
        // removes the panel.
        Assert.Contains("(3关)", shows[1]);
        Assert.Contains("Star \"5\"", shows[2]);
        Assert.Contains("Lock (hidden)", shows[3]);
        Assert.Contains("no object", shows[4]);
    }
}
