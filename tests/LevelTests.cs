// Playing a level: entered from the map as a player does, played through the example host. Where a
// test needs a known board it puts its own tables in the data folder's version folder, which the game reads
// before the shipped ones (GH_Application.LoadTXTFile).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>
/// Each test builds its own data folder through Player and, when it needs a known board, Level. It
/// then runs a command script through GameHost.Play and checks the printed output through
/// GameHost.Part, or checks the saved player file through Prefs. Tests never share a folder, so
/// their saved lives and items start fresh each time.
/// </summary>
public class LevelTests
{
    /// <summary>
    /// The start panel is shown and clicked by this path, so every script that enters a level goes
    /// through this one instance.
    /// </summary>
    const string Pre = "UIRoot/MiddleCenter/_PanelLevelPre(Clone)";

    // Level id reached, lives and items (id, count) of the simulated server's saved player.
    static string Player(int level, int lives, params int[] items)
    {
        // The folder already holds a version folder with its own system table on a free loopback
        // port, so the player file below sits beside it.
        string data = GameHost.NewDataFolder();
        // Seconds from the local 1970 epoch to now, rounded away from zero, are written as
        // lastRefreshTime so the saved refresh moment is the test's start.
        int now = (int)Math.Round((DateTime.Now - TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0, 0))).TotalSeconds, MidpointRounding.AwayFromZero);
        // Each pref is one "key<tab>value" line ending in a newline; the tests later match whole
        // lines like "life\t27" with a regex anchored at a line start.
        string prefs = "currentLevelId\t" + level + "\nlife\t" + lives + "\nlastRefreshTime\t" + now + "\n";
        // Items are read in (id, count) pairs, and a trailing odd value is skipped. For example,
        // 8000, 3, 8001 writes only item_8000 with count 3.
        for (int i = 0; i + 1 < items.Length; i += 2)
            prefs += "item_" + items[i] + "\t" + items[i + 1] + "\n";
        // Prefs reads this same file back once the host has exited, so tests see what the game
        // saved over it.
        File.WriteAllText(Path.Combine(data, "playerprefs.txt"), prefs);
        return data;
    }

    // Gives level `id` a board and rules: steps (or seconds, given as a negative number), drops per new row, one target (id, count) and the kinds that
    // drop (0 tomato .. 3 garlic). The board rows are written top down and end at the bottom row, one char a
    // cell: T tomato, P potato, Q pepper, G garlic, anything else empty; above them the board is empty under the
    // overflow line.
    static void Level(string data, int id, int steps, int rowDelta, int target, int count, string kinds, params string[] rows)
    {
        // The same version folder NewDataFolder made; CreateDirectory returns without error when
        // it already exists.
        string dir = Path.Combine(data, GH_Application.mVersionBufferFolderName);
        Directory.CreateDirectory(dir);
        // The whole shipped table is copied, so every level other than id keeps its shipped row in
        // the written file.
        string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "gd_level_config.txt"));
        for (int i = 0; i < lines.Length; i++)
        {
            string[] c = lines[i].Split('\t');
            // Only the row whose first column is the id is rewritten, and header or other rows
            // pass through unchanged.
            if (c[0] != id.ToString())
                continue;
            // A positive value sets a step limit and clears the time column; zero or below clears
            // steps and writes the negated value as seconds, so -4 gives "-" and "4".
            c[2] = steps > 0 ? steps.ToString() : "-"; c[3] = steps > 0 ? "-" : (-steps).ToString(); c[4] = rowDelta.ToString();
            c[5] = target.ToString(); c[6] = count.ToString();
            // With k = 7, 9 and 11, the pairs 7/8, 9/10 and 11/12 become "-" and "0", which leaves
            // the target in columns 5 and 6 as the only one.
            for (int k = 7; k <= 12; k += 2) { c[k] = "-"; c[k + 1] = "0"; }
            for (int k = 0; k < 4; k++)
                c[25 + k] = kinds.Contains((char)('0' + k)) ? "1" : "0";
            c[33] = "0"; c[39] = "0"; c[45] = "0";
            lines[i] = string.Join("\t", c);
        }
        // Lines are rejoined with bare newlines plus a final one, whatever line endings the
        // shipped table had.
        File.WriteAllText(Path.Combine(dir, "gd_level_config.txt"), string.Join("\n", lines) + "\n");
        // The board file starts with a row of ten "x" cells, then seven all-zero rows.
        string text = string.Join("\t", Enumerable.Repeat("x", 10)) + "\n";
        for (int r = 0; r < 7; r++)
            text += string.Join("\t", Enumerable.Repeat("0", 10)) + "\n";
        for (int r = 0; r < 8; r++)
        {
            // The given rows are aligned to the bottom of the eight board rows. With two rows, r =
            // 6 takes rows[0] and r = 7 takes rows[1], while earlier rows get k below 0 and are
            // filled with dots. With more than eight rows, only the last eight are used.
            int k = r - (8 - rows.Length);
            // Short rows are padded with spaces to ten cells, and spaces, like dots, become empty
            // cells.
            string row = k >= 0 ? rows[k].PadRight(10) : new string('.', 10);
            // T, P, Q and G map to 1000, 1001, 1002 and 1003 by their place in "TPQG", and any
            // other char maps to "0".
            text += string.Join("\t", row.Select(ch => "TPQG".IndexOf(ch) < 0 ? "0" : (1000 + "TPQG".IndexOf(ch)).ToString())) + "\n";
        }
        // Eight more all-zero rows close the file below the board rows.
        for (int r = 0; r < 8; r++)
            text += string.Join("\t", Enumerable.Repeat("0", 10)) + "\n";
        File.WriteAllText(Path.Combine(dir, "level_" + id + ".txt"), text);
    }

    // Opens level `id` on the map and starts it.
    static string Enter(int id)
    {
        // The leading "wait 3\n" is exactly seven chars, which lets the win test strip it with
        // Substring(7) when its script has already waited.
        return "wait 3\nclick DragMap/Items/Level" + id + "/Entry\nwait 0.5\nclick " + Pre + "/Start\nwait 2\n";
    }

    // Aims at column `col` (0..9) with the mouse and drops.
    static string Drop(int col, float wait = 3)
    {
        // Column c aims at x = 192 + 64c, so column 0 is at 192 and column 9 at 768. The wait is
        // written with the invariant culture so 0.2 prints as "0.2" under any locale.
        return "mouse " + (192 + col * 64) + " 300\nclick Board/Click\nwait " + wait.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\n";
    }

    static int Count(string text, string what)
    {
        int n = 0;
        // The search restarts one char past each hit, so overlapping matches are counted too.
        for (int at = text.IndexOf(what, StringComparison.Ordinal); at >= 0; at = text.IndexOf(what, at + 1, StringComparison.Ordinal))
            n++;
        return n;
    }

    /// <summary>
    /// Play returns only after the host process exits, so the file read here holds its final saves.
    /// </summary>
    static string Prefs(string data)
    {
        return File.ReadAllText(Path.Combine(data, "playerprefs.txt"));
    }

    [Fact]
    public void EnterShowsTheLevelOnThePanelAndStartSpendsThreeLives()
    {
        // No Level call, so steps, targets and counts come from the shipped level 2 tables.
        string data = Player(2, 30);
        string output = GameHost.Play("wait 3\nclick DragMap/Items/Level2/Entry\nwait 0.5\nshow " + Pre + "\nclick " + Pre +
            "/Start\nwait 2\nshow UIRoot/Limit/Steps\nshow UIRoot/Targets", data);
        // The panel is shown before Start is clicked, and the last occurrence's twelve lines hold
        // the level number and both goals.
        string panel = GameHost.Part(output, "show " + Pre, 12, fromLast: true);
        Assert.Contains("Level \"2\"", panel);
        Assert.Contains("Goal1 [target_tudou]\n    Count \"x12\"", panel);
        Assert.Contains("Goal2 [target_qingjiao]\n    Count \"x12\"", panel);
        Assert.Contains("Steps \"25\"", output);
        Assert.Contains("Count \"0/12\"", GameHost.Part(output, "show UIRoot/Targets", fromLast: true));
        // Entering with 30 lives and starting leaves 27.
        Assert.Matches("(^|\n)life\t27\n", Prefs(data));
    }

    // Every table saved with CRLF line endings, as an editor on Windows saves them.
    [Fact]
    public void TablesWithCRLFLineEndingsReadAsTheShippedOnes()
    {
        string data = Player(2, 30);
        // Each shipped table is rewritten with CRLF into the version folder.
        foreach (string table in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), "*.txt"))
        {
            string copy = Path.Combine(data, GH_Application.mVersionBufferFolderName, Path.GetFileName(table));
            // When a copy already exists, as system.txt does with its free port, that copy is
            // converted instead so its port is kept.
            File.WriteAllText(copy, File.ReadAllText(File.Exists(copy) ? copy : table).Replace("\n", "\r\n"));
        }
        string output = GameHost.Play("wait 3\nclick DragMap/Items/Level2/Entry\nwait 0.5\nshow " + Pre, data);
        string panel = GameHost.Part(output, "show " + Pre, 12);
        Assert.Contains("Level \"2\"", panel);
        Assert.Contains("Goal1 [target_tudou]\n    Count \"x12\"", panel);
    }

    // On a device whose locale writes decimals with a comma, the tables' decimals read as written.
    [Fact]
    public void TablesDecimalsReadAsWrittenUnderACommaLocale()
    {
        // Boot runs the engine inside the test process rather than in a host process, so the
        // config classes below can be loaded and read directly.
        string dir = Path.Combine(GameHost.Boot(), GH_Application.mVersionBufferFolderName);
        File.WriteAllText(Path.Combine(dir, "cook.txt"), "h\nh\nh\nh\n7\t0.5\t1.25\n");
        File.WriteAllText(Path.Combine(dir, "scene.txt"), "h\n3\t1.5\t-2.5\t0.75\tTrue\n");
        File.WriteAllText(Path.Combine(dir, "lock.txt"), "h\nh\nh\nh\n4\t3\t0.5\t6\t20\n");
        CultureInfo culture = CultureInfo.CurrentCulture;
        // de-DE writes decimals with a comma; the old culture is put back in finally so later
        // tests in this process parse as before.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            GH_GameCookLevelConfig cook = new GH_GameCookLevelConfig();
            GH_GameCookLevelInfo info = null;
            // Load returns true and GetLevelByID fills info through its ref parameter only for the
            // id 7 row written above.
            Assert.True(cook.Load("", "cook") && cook.GetLevelByID(7, ref info));
            Assert.Equal(new[] { 0.5f, 1.25f }, new[] { info.mHotParam, info.mNormalParam });
            GH_LevelSceneConfig scene = new GH_LevelSceneConfig();
            scene.Load("", "scene");
            GH_ObjectInfo obj = scene.GetSceneObjects()[0];
            Assert.Equal(new[] { 1.5f, -2.5f, 0.75f }, new[] { obj.mPos.x, obj.mPos.y, obj.mRotate });
            GH_ServerConfig.LoadLock("", "lock");
            Assert.Equal(1800, GH_ServerConfig.mLockInfoList[0].focusDelta);
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    /// <summary>
    /// Starting needs three lives; with two, the buy-lives panel opens, no Limit object exists, and
    /// the saved lives stay at 2.
    /// </summary>
    [Fact]
    public void WithFewerThanThreeLivesStartOffersLivesInstead()
    {
        string data = Player(2, 2);
        string output = GameHost.Play(Enter(1) + "show UIRoot/MiddleCenter\nshow UIRoot/Limit", data);
        Assert.Contains("_PanelBuyLife1(Clone)", GameHost.Part(output, "show UIRoot/MiddleCenter", fromLast: true));
        Assert.Contains("no object UIRoot/Limit", output);
        Assert.Matches("(^|\n)life\t2\n", Prefs(data));
    }

    [Fact]
    public void TheMouseAimsAClickDropsAndThreeThatTouchClearAndScoreWithTheLastStepsNoticed()
    {
        string data = Player(2, 30);
        // Bottom row "TT.PP" has tomatoes in columns 0 and 1, a gap at 2, and potatoes at 3 and 4,
        // with six steps and tomato-only drops.
        Level(data, 2, 6, 5, 9001, 9, "0", "TT.PP");
        // The notice is shown 0.2 s after the drop, before the clear settles. The other values are
        // shown after a further 3 s.
        string output = GameHost.Play(Enter(2) + "show Board/Tip/Icon\n" + Drop(2, 0.2f) + "show UIRoot/Limit/Notice\nwait 3\n" +
            "show UIRoot/Limit/Steps\nshow UIRoot/Targets\nshow UIRoot/Score/Value", data);
        Assert.Contains("Icon [fanqie]", GameHost.Part(output, "show Board/Tip/Icon", 1, fromLast: true));
        Assert.Contains("Notice \"5\"", GameHost.Part(output, "show UIRoot/Limit/Notice", 1, fromLast: true));
        Assert.Contains("Steps \"5\"", GameHost.Part(output, "show UIRoot/Limit/Steps", 1, fromLast: true));
        Assert.Contains("Count \"3/9\"", GameHost.Part(output, "show UIRoot/Targets", fromLast: true));
        // Three tomatoes clear, giving 6 - 1 = 5 steps, 3 toward the target of 9, and a score of
        // 30.
        Assert.Contains("Value \"30\"", GameHost.Part(output, "show UIRoot/Score/Value", 1, fromLast: true));
    }

    [Fact]
    public void ACascadeScoresItsSecondClearDouble()
    {
        string data = Player(2, 30);
        // Bottom row P T T with P P above it. A tomato at column 3 clears T T T for 30. The potato
        // above column 1 then falls beside the two in column 0, and that second clear of three is
        // expected to score 60, for 90 in all.
        Level(data, 2, 10, 5, 9001, 9, "0", "PP", "PTT");
        string output = GameHost.Play(Enter(2) + Drop(3) + "show UIRoot/Score/Value", data);
        Assert.Contains("Value \"90\"", GameHost.Part(output, "show UIRoot/Score/Value", 1, fromLast: true));
    }

    [Fact]
    public void GroupsOfFourFiveAndSixLeaveABombACrossClearAndAStar()
    {
        string data = Player(2, 30);
        // Each case uses one drop, its own target id and a count of 2, and expects 1/2 afterwards.
        // "TTT" plus a drop at column 3 makes four tomatoes here.
        Level(data, 2, 10, 5, 9056, 2, "0", "TTT");
        string output = GameHost.Play(Enter(2) + Drop(3) + "show UIRoot/Targets", data);
        Assert.Contains("Count \"1/2\"", GameHost.Part(output, "show UIRoot/Targets", fromLast: true));

        data = Player(3, 30);
        // Five tomatoes in columns 0 to 4 plus a drop at column 5 make six.
        Level(data, 3, 10, 5, 9057, 2, "0", "TTTTT");
        output = GameHost.Play(Enter(3) + Drop(5) + "show UIRoot/Targets", data);
        Assert.Contains("Count \"1/2\"", GameHost.Part(output, "show UIRoot/Targets", fromLast: true));

        // Level 5 is entered by a player saved at level 6 with three stars on levels 1 to 3. Four
        // tomatoes plus a drop at column 4 make five.
        data = Player(6, 30);
        File.AppendAllText(Path.Combine(data, "playerprefs.txt"), "level_star_1\t3\nlevel_star_2\t3\nlevel_star_3\t3\n");
        Level(data, 5, 10, 5, 9058, 2, "0", "TTTT");
        output = GameHost.Play(Enter(5) + Drop(4) + "show UIRoot/Targets", data);
        Assert.Contains("Count \"1/2\"", GameHost.Part(output, "show UIRoot/Targets", fromLast: true));
    }

    [Fact]
    public void AStarPieceFiresAtEveryTomatoLeftAndPlayGoesOn()
    {
        string data = Player(6, 30);
        File.AppendAllText(Path.Combine(data, "playerprefs.txt"), "level_star_1\t3\nlevel_star_2\t3\nlevel_star_3\t3\nlevel_star_4\t3\nlevel_star_5\t3\n");
        // Twenty steps, a new row every six drops, and 30 tomatoes to clear. The third drop waits
        // 5 s before the target count is read.
        Level(data, 5, 20, 6, 9001, 30, "0", ".....P.T..", "TTTTTGPQT.");
        string output = GameHost.Play(Enter(5) + Drop(2) + Drop(1) + Drop(3, 5) + "show UIRoot/Targets\n" + Drop(6) + "show UIRoot/Limit/Steps", data);
        Assert.Contains("Count \"11/30\"", GameHost.Part(output, "show UIRoot/Targets", fromLast: true));
        // Four drops from 20 steps leave 16.
        Assert.Contains("Steps \"16\"", GameHost.Part(output, "show UIRoot/Limit/Steps", 1, fromLast: true));
    }

    [Fact]
    public void ALevelLeftWithItsGuidesColumnForcedLetsTheNextLevelAim()
    {
        string data = Player(2, 30);
        // Only level 1's row is rewritten, to one step and one potato, so level 2 keeps its
        // shipped 25 steps.
        Level(data, 1, 1, 5, 9001, 9, "0", "P");
        string output = GameHost.Play(Enter(1) + "key Space\nwait 3\nclick UIRoot/MiddleCenter/PanelPopup/Back\n" + Enter(2) + Drop(5) +
            "show UIRoot/Limit/Steps", data);
        // Space drops in level 1 from the guide's column. After going back to the map, a mouse
        // drop in level 2 counts, and 24 steps remain.
        Assert.Contains("Steps \"24\"", GameHost.Part(output, "show UIRoot/Limit/Steps", 1, fromLast: true));
    }

    [Fact]
    public void TheTraysReplayRestartsTheBackButtonsCancelResumesAndItsExitGoesBackToTheMap()
    {
        const string Exit = "UIRoot/MiddleCenter/PanelExit/GameInfo/";
        string data = Player(2, 30);
        string output = GameHost.Play(Enter(2) + Drop(5) + "click UIRoot/LowerRight/Option\nwait 1\nclick UIRoot/LowerRight/Tray/ChongWan\n" +
            "wait 0.5\nclick " + Exit + "ChongWan\nwait 3\nshow UIRoot/Limit/Steps\nclick UIRoot/Back\nwait 0.5\nclick " + Exit + "Cancel\n" +
            Drop(5) + "show UIRoot/Limit/Steps\nclick UIRoot/LowerRight/Option\nwait 1\nclick UIRoot/LowerRight/Tray/TuiChu\nwait 0.5\n" +
            "click " + Exit + "Back\nwait 4\nshow UIRoot/UpperLeft/GameEnter/Life", data);
        // The first Steps line follows the replay, which starts again at the shipped 25. The last
        // one follows Cancel and another drop, at 24.
        Assert.Contains("Steps \"25\"", GameHost.Part(output, "show UIRoot/Limit/Steps", 1));
        Assert.Contains("Steps \"24\"", GameHost.Part(output, "show UIRoot/Limit/Steps", 1, fromLast: true));
        // After the start and the replay, 24 of the saved 30 lives remain. The test also expects
        // no "cannot" line from the host for any click.
        Assert.Contains("Life \"24/30\"", GameHost.Part(output, "show UIRoot/UpperLeft/GameEnter/Life", 1));
        Assert.DoesNotContain("cannot", output);
    }

    [Fact]
    public void ANewRowRisesAfterTheLevelsNumberOfDrops()
    {
        string data = Player(2, 30);
        // Empty board, tomato-only drops and a new row every two drops.
        Level(data, 2, 10, 2, 9001, 9, "0", "");
        string output = GameHost.Play(Enter(2) + Drop(0) + "show Board\n" + Drop(5) + "show Board", data);
        int i1 = output.IndexOf("> show Board\n", StringComparison.Ordinal);
        int i2 = output.LastIndexOf("> show Board\n", StringComparison.Ordinal);
        // The first count covers the output from the first show up to the second one.
        int first = Count(output.Substring(i1, i2 - i1), "DropObject(Clone)\n");
        int second = Count(output.Substring(i2), "DropObject(Clone)\n");
        // The second drop adds its own piece, and being the second drop it raises one new full row
        // of ten, so the count grows by 11.
        Assert.Equal(first + 1 + 10, second);
    }

    [Fact]
    public void ALevelWithOneKindDropsItPastItsSameKindLimit()
    {
        GH_LevelChance chance = new GH_LevelChance();
        chance.mObjectEnable[0] = true;
        chance.mDropChance1 = 100;
        chance.mDropSameLimit = 2;
        // Only kind 0 is enabled at a chance of 100, so each of three draws must give 0 even past
        // a same-kind limit of 2. If the draws do not finish within 5 s, Wait returns false and
        // the assertion fails instead of hanging the test.
        Assert.True(System.Threading.Tasks.Task.Run(() => { for (int i = 0; i < 3; i++) Assert.Equal(0, chance.RandomDrop(false, false, false, false)); }).Wait(5000));
    }

    [Fact]
    public void EachItemButtonArmsCancelsAndOnItsTargetDoesItsEffectWithOneItem()
    {
        const string S = "UIRoot/Skills/", Tile = "Board/Tile(Clone)/Light";
        // Three of each item 8000 to 8005, with bottom row PPQGTPQGTP and PQGT above it.
        string data = Player(2, 30, 8000, 3, 8001, 3, 8002, 3, 8003, 3, 8004, 3, 8005, 3);
        Level(data, 2, 10, 5, 9001, 9, "0", "PQGT", "PPQGTPQGTP");
        string output = GameHost.Play(Enter(2) +
            "click " + S + "I8004\nshow " + S + "I8004\nclick " + S + "I8004\nshow " + S + "I8004\nshow UIRoot/DropSelect\n" +
            "click " + S + "I8004\nshow UIRoot/DropSelect\nclick UIRoot/DropSelect/qingjiao\nwait 0.5\nshow Board/Tip/Icon\n" +
            "click " + S + "I8005\nclick " + Tile + "\nclick UIRoot/DropSelect/suan\nwait 1\nshow UIRoot/Score/Value\n" +
            "click " + S + "I8000\nclick " + Tile + "\nwait 2\nshow UIRoot/Score/Value\n" +
            "click " + S + "I8001\nclick " + Tile + "\nwait 2\nclick " + S + "I8003\nclick " + Tile + "\nwait 2\nshow UIRoot/Score/Value\n" +
            "click " + S + "I8002\nshow Board/BGLight\nclick Board/BGLight\nwait 2\nshow Board/BGLight\nshow UIRoot/Skills", data);
        // The first click on I8004 arms it and shows its cancel icon. The second click disarms it,
        // and DropSelect stays hidden. The third click opens DropSelect, where pepper is picked
        // for the next drop.
        Assert.Contains("I8004 [skillbtn_cancel]", output);
        Assert.Contains("I8004 [skillbtn_8004]", GameHost.Part(output, "show " + S + "I8004", 1, fromLast: true));
        Assert.Contains("DropSelect (hidden)", output);
        Assert.Contains("qingjiao [qingjiao]", GameHost.Part(output, "show UIRoot/DropSelect", fromLast: true));
        Assert.Contains("Icon [qingjiao]", GameHost.Part(output, "show Board/Tip/Icon", 1, fromLast: true));
        // Recolouring the bottom left potato scores nothing; the shovel on it, then the column and the row clears
        // each score.
        string[] scores = output.Split("> show UIRoot/Score/Value\n").Skip(1).Select(x => x.Split('\n')[0]).ToArray();
        Assert.Equal(3, scores.Length);
        Assert.Equal("Value \"0\"", scores[0]);
        Assert.True(0 < int.Parse(scores[1].Split('"')[1]), string.Join(",", scores));
        Assert.True(int.Parse(scores[1].Split('"')[1]) < int.Parse(scores[2].Split('"')[1]), string.Join(",", scores));
        Assert.Contains("BGLight [bg_light]", output);
        Assert.Contains("BGLight (hidden)", GameHost.Part(output, "show Board/BGLight", 1, fromLast: true));
        string skills = GameHost.Part(output, "show UIRoot/Skills", fromLast: true);
        for (int id = 8000; id <= 8005; id++)
            Assert.Contains("I" + id + " [skillbtn_" + id + "]\n    Count \"2\"", skills);
        // Every item is used once, including I8004 despite its three clicks, so each count ends at
        // 2 and item_8005 is saved as 2.
        Assert.Matches("(^|\n)item_8005\t2\n", Prefs(data));
    }

    [Fact]
    public void OutOfStepsWithTargetsLeftFailsAndReplayStartsAgainFromACleanBoard()
    {
        string data = Player(2, 30);
        // Two steps and one potato, so the drops at columns 0 and 5 use up the steps with the
        // target left.
        Level(data, 2, 2, 5, 9001, 9, "0", "P");
        string output = GameHost.Play(Enter(2) + Drop(0) + Drop(5) + "show UIRoot/Limit/Steps\nshow UIRoot/MiddleCenter/PanelPopup\n" +
            "click UIRoot/MiddleCenter/PanelPopup/Replay\nwait 3\nshow UIRoot/Limit/Steps\nshow Board\n" +
            Drop(0) + Drop(5) + "click UIRoot/MiddleCenter/PanelPopup/Back\nwait 3\nshow DragMap/Items/Level2/Entry", data);
        string popup = GameHost.Part(output, "show UIRoot/MiddleCenter/PanelPopup", 6, fromLast: true);
        Assert.StartsWith("PanelPopup\n", popup);
        Assert.Contains("NoSteps \"Out of steps.\"", popup);
        Assert.Contains("Steps \"0\"", output);
        // Only the output after the first "Replay" text is searched, so the Steps "2" found must
        // come after clicking Replay.
        Assert.Contains("Steps \"2\"", output.Substring(output.IndexOf("Replay", StringComparison.Ordinal)));
        // Again the one potato of the board and the piece waiting to drop.
        string board = GameHost.Part(output, "show Board", fromLast: true);
        // The board output is cut at the next echoed command so only the board's own pieces are
        // counted.
        Assert.Equal(2, Count(board.Substring(0, board.IndexOf("> ", StringComparison.Ordinal)), "DropObject(Clone)\n"));
        Assert.Contains("Entry [level_enter_2]", GameHost.Part(output, "show DragMap/Items/Level2/Entry", 1, fromLast: true));
        // The start and the replay spend three lives each: 30 - 6 = 24.
        Assert.Matches("(^|\n)life\t24\n", Prefs(data));
    }

    [Fact]
    public void ATimedLevelFailsWhenItsTimeRunsOutWithTargetsLeft()
    {
        string data = Player(2, 30);
        // -4 makes the level timed at four seconds, and Drop(0, 6) then waits six seconds, past
        // the limit.
        Level(data, 2, -4, 5, 9001, 9, "0", "P");
        string output = GameHost.Play(Enter(2) + "show UIRoot/Limit/Time\n" + Drop(0, 6) + "show UIRoot/MiddleCenter/PanelPopup", data);
        Assert.Contains("Time \"", GameHost.Part(output, "show UIRoot/Limit/Time", 1, fromLast: true));
        Assert.Contains("NoTime \"Out of time.\"", GameHost.Part(output, "show UIRoot/MiddleCenter/PanelPopup", 6, fromLast: true));
    }

    [Fact]
    public void AWinShowsTheBannerTurnsLeftoverStepsIntoScoreAndTheResultThenOpensTheNextLevel()
    {
        const string End = "UIRoot/MiddleCenter/_PanelGameSuccess(Clone)";
        string data = Player(2, 30);
        Level(data, 2, 10, 5, 9001, 3, "0", "TT");
        // Level 3 is shown locked first. Three targets and "TT" make the drop at column 2 a win.
        string output = GameHost.Play("wait 3\nshow DragMap/Items/Level3/Entry\n" + Enter(2).Substring(7) + Drop(2, 1.5f) +
            "show UIRoot/LevelComplete\nshow UIRoot/Score/Value\nwait 3\nshow UIRoot/FinalBonus\nwait 12\nshow UIRoot/MiddleCenter\n" +
            "click " + End + "/Next\nwait 3\nshow DragMap/Items/Level2/Entry\nshow DragMap/Items/Level3/Entry", data);
        Assert.Contains("> show DragMap/Items/Level3/Entry\nEntry [level_enter_locked]", output);
        Assert.Contains("LevelComplete [level_complete]", output);
        Assert.Contains("FinalBonus [final_bonus]", output);
        string result = GameHost.Part(output, "show UIRoot/MiddleCenter", fromLast: true);
        Assert.Contains("_PanelGameSuccess(Clone)\n    Level \"2\"\n", result);
        int score = int.Parse(result.Split("Score \"")[1].Split('"')[0]);
        // The clear scores 30 with nine of ten steps left, and the test expects the final score
        // above 930.
        Assert.True(score > 30 + 9 * 100, result);
        Assert.Contains("Tokens \"30\"\n    Lives \"3\"\n    Stars\n      Star1 [result_star]\n      Star2 [result_star]\n      Star3 [result_star]", result);
        Assert.Contains("_PanelRank(Clone)", result);
        Assert.Contains("Entry [level_enter_2]\n  Text \"2\"\n  Lock (hidden) [level_lock]\n  Star1 [level_enter_star_2]\n  Star2 [level_enter_star_2]\n  Star3 [level_enter_star_2]",
            GameHost.Part(output, "show DragMap/Items/Level2/Entry", 6, fromLast: true));
        Assert.Contains("Entry [level_enter_2]", GameHost.Part(output, "show DragMap/Items/Level3/Entry", 1, fromLast: true));
        // The score read from the result panel must also be the one saved as the level's best.
        Assert.Matches("(^|\n)level_maxscore_2\t" + score + "\n", Prefs(data));
    }

    [Fact]
    public void TheFirstLevelsGuideForcesTheFirstDropThenPointsAtTheItems()
    {
        const string G = "UIRoot/Guide/";
        // The guide's board shows a tomato before and after the mouse aims at column 0. After the
        // drop it shows Level1Drop; OK hides it and shows Level1Items, and clicking I8000 hides
        // that too.
        string output = GameHost.Play(Enter(1) + "show Board/Tip/Icon\nmouse 192 300\nshow Board/Tip/Icon\n" +
            "click Board/Click\nwait 3\nshow " + G + "Level1Drop\nclick " + G + "Level1Drop/OK\nwait 0.1\nshow UIRoot/Guide\n" +
            "click UIRoot/Skills/I8000\nwait 0.1\nshow UIRoot/Guide", Player(1, 30));
        Assert.Contains("Icon [fanqie]", GameHost.Part(output, "show Board/Tip/Icon", 1, fromLast: true));
        Assert.Contains("Level1Drop \"Drop the fruit", GameHost.Part(output, "show " + G + "Level1Drop", 1, fromLast: true));
        // Searched from the first Guide show to the end of the output.
        string second = output.Substring(output.IndexOf("> show UIRoot/Guide", StringComparison.Ordinal));
        Assert.Contains("Level1Drop (hidden)", second);
        Assert.Contains("Level1Items \"Items help", second);
        Assert.Contains("Guide\n  BG (hidden)\n  Level1Drop (hidden)", GameHost.Part(output, "show UIRoot/Guide", fromLast: true));
        Assert.Contains("Level1Items (hidden)", GameHost.Part(output, "show UIRoot/Guide", fromLast: true));
    }

    [Fact]
    public void TheRemotesDownPicksAnItemShowingItsCountAndUpGoesBackToTheBoardWhereArrowsAimAndSpaceDrops()
    {
        // Three of item 8000 and two of 8001, on the same "TT.PP" board as the mouse test.
        string data = Player(2, 30, 8000, 3, 8001, 2);
        Level(data, 2, 10, 5, 9001, 9, "0", "TT.PP");
        string output = GameHost.Play(Enter(2) + "key DownArrow\nwait 0.1\nkey RightArrow\nwait 0.1\nkey Space\nwait 0.1\nshow UIRoot/Skills\n" +
            "key Space\nwait 0.1\nkey UpArrow\nwait 0.1\nkey RightArrow\nwait 0.1\nkey RightArrow\nwait 0.1\nkey Space\nwait 3\n" +
            "show UIRoot/Limit/Steps\nshow UIRoot/Score/Value", data);
        string skills = GameHost.Part(output, "show UIRoot/Skills");
        Assert.Contains("I8000 [skillbtn_8000]\n    Count \"3\"", skills);
        // Skills are shown after Down, Right and Space: I8001 is armed with its count still 2, and
        // I8000 is untouched.
        Assert.Contains("I8001 [skillbtn_cancel]\n    Count \"2\"", skills);
        Assert.Contains("Steps \"9\"", GameHost.Part(output, "show UIRoot/Limit/Steps", 1, fromLast: true));
        // After the second Space, Up, two Rights and a Space, one step is spent and the drop
        // scores 30 as in the mouse test.
        Assert.Contains("Value \"30\"", GameHost.Part(output, "show UIRoot/Score/Value", 1, fromLast: true));
    }
}
