// The economy through the scenes as the program joins them: shop, item buy, backpack, buy life, the
// real-money offers (unpaid, and paid when a test makes the pay stand-in say so), unlocking a level, and in a level
// the continue and add-score offers.
using System;
using System.IO;
using System.Text;
using Xunit;

public class EconomyTests
{
    /// <summary>
    /// Paths of the scene objects that the scripts click and show; a (Clone) suffix marks an object
    /// made by Instantiate, since Unity names copies that way.
    /// </summary>
    const string Mid = "UIRoot/MiddleCenter/";
    const string Shop = Mid + "PanelShangCheng/";
    const string ItemBuy = Mid + "_PanelItemBuy(Clone)/";
    /// <summary>
    /// Whole script lines that print the token count, the lives and the tips popup; the asserts
    /// search their printed text, such as Token "50".
    /// </summary>
    const string Token = "show UIRoot/UpperLeft/GameEnter/Token\n";
    const string Life = "show UIRoot/UpperLeft/GameEnter/Life\n";
    const string Tip = "show " + Mid + "_PopUpTips(Clone)\n";
    // Lives stay as saved: the recovery clock starts now.
    const string Now = "lastRefreshTime\t2000000000\n";

    // A fresh data folder holding the simulated server's saved state.
    static string Saved(string prefs)
    {
        string data = GameHost.NewDataFolder();
        File.WriteAllText(Path.Combine(data, "playerprefs.txt"), prefs, new UTF8Encoding(false));
        return data;
    }

    /// <summary>
    /// Counts occurrences of part, overlapping ones included, because each search restarts one
    /// character after the last hit: "aa" in "aaa" counts 2.
    /// </summary>
    static int Count(string text, string part)
    {
        int n = 0;
        for (int i = text.IndexOf(part); i >= 0; i = text.IndexOf(part, i + 1))
            n++;
        return n;
    }

    [Fact]
    public void ShopBuysAnItemForTokensIntoTheBackpackUpToItsDailyLimit()
    {
        // Starting with 100 tokens, the script opens the shop, switches tabs, buys, and then
        // visits the backpack, printing the objects of each step for the asserts.
        string output = GameHost.Play("wait 6\nclick UIRoot/LowerLeft/ShangCheng\nwait 0.1\nshow " + Shop + "Bundles\n" +
            "click " + Shop + "TabYouHui\nwait 0.1\nshow " + Shop + "Grid\n" +
            "click " + Shop + "Grid/ItemTemplate(Clone)/Buy\nwait 0.1\n" +
            "click " + ItemBuy + "Add\nclick " + ItemBuy + "Add\nclick " + ItemBuy + "Add\nclick " + ItemBuy + "Add\n" +
            "show " + ItemBuy + "Total\nclick " + ItemBuy + "Buy\nwait 0.1\n" + Token +
            "click " + Shop + "Grid/ItemTemplate(Clone)/Buy\nwait 0.1\n" + Tip + "show " + ItemBuy + "Name\n" +
            "click " + Shop + "Grid/ItemTemplate(Clone)#2/Buy\nwait 0.1\nclick " + ItemBuy + "Buy\nwait 0.1\n" +
            "click " + Shop + "Close\nclick UIRoot/LowerLeft/BeiBao\nwait 0.1\nshow " + Mid + "PanelBeiBao/Grid\n",
            Saved("daibi\t100\n"));
        // Tab one: the three bundles at their GoodsData prices; tab two: the nine rows of ShowShopGoods.
        Assert.Contains("TokenPrice \"打包价:100\"", output);
        // The full indented line is matched, so each grid cell is counted once.
        Assert.Equal(9, Count(output, "  ItemTemplate(Clone)\n"));
        Assert.Contains("Name \"小体力包\"", output);
        // Five shovels (8000, 10 tokens each, 5 a day) cost 50, and the sixth is refused.
        Assert.Contains("Total \"50\"", output);
        Assert.Contains("Token \"50\"", output);
        Assert.Contains("已到上限，请明天再购买", output);
        // The refused buy opens no item-buy panel, so showing its Name reports no object.
        Assert.Contains("no object " + ItemBuy + "Name", output);
        // The backpack lists each item as a cell tagged with the item's key, with its count below.
        Assert.Contains("ItemTemplate(Clone) [item_8000]\n    Count \"x5\"", output);
        // The grid's second cell, reached as ItemTemplate(Clone)#2, buys its own item.
        Assert.Contains("ItemTemplate(Clone) [item_8001]\n    Count \"x1\"", output);
    }

    [Fact]
    public void ACellThatShowedASoldOutItemSellsTheItemThePageTurnGivesIt()
    {
        // Eleven rows: the shovel (5 a day) first, so the next page's first row reuses its cell.
        string data = Saved("daibi\t100\n");
        // Keeps the first four lines of the bundled table, then adds eleven rows: row 1 is item
        // 8000 with 5 in its last column, and rows 2 to 11 are item 8001 with 0.
        string[] head = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "ShowShopGoods.txt"));
        string rows = string.Join("\n", head, 0, 4) + "\n1\t8000\t2\tshop_8000\t0\t5\n";
        for (int i = 2; i <= 11; i++)
            rows += i + "\t8001\t2\tshop_8001\t0\t0\n";
        // The table is written into the data folder's version buffer folder, and the asserts below
        // rely on the shop reading this table.
        File.WriteAllText(Path.Combine(data, GH_Application.mVersionBufferFolderName, "ShowShopGoods.txt"), rows);
        // Buys five shovels, turns the page and inspects the first cell again.
        string output = GameHost.Play("wait 6\nclick UIRoot/LowerLeft/ShangCheng\nclick " + Shop + "TabYouHui\nwait 0.1\n" +
            "click " + Shop + "Grid/ItemTemplate(Clone)/Buy\nwait 0.1\nclick " + ItemBuy + "Add\nclick " + ItemBuy + "Add\n" +
            "click " + ItemBuy + "Add\nclick " + ItemBuy + "Add\nclick " + ItemBuy + "Buy\nwait 0.1\n" +
            "click " + Shop + "PageDown\nwait 0.1\nshow " + Shop + "Grid/ItemTemplate(Clone)/Limit\n" +
            "click " + Shop + "Grid/ItemTemplate(Clone)/Buy\nwait 0.1\nshow " + ItemBuy + "Name\n", data);
        // The reused cell now holds an 8001 row, whose last column is 0, so its limit mark is
        // hidden and no daily-limit refusal appears.
        Assert.Contains("Limit (hidden) [shop_限量]", output);
        Assert.DoesNotContain("已到上限", output);
        // Part cuts out the output of that show command, where the panel must name the new page's
        // item, not the shovel.
        Assert.Contains("Name \"竖消\"", GameHost.Part(output, "show " + ItemBuy + "Name", 1));
    }

    [Fact]
    public void ShopWithTooFewTokensOffersTokens()
    {
        // With no tokens saved, pressing Buy opens the token panel instead.
        string output = GameHost.Play("wait 6\nclick UIRoot/LowerLeft/ShangCheng\nclick " + Shop + "TabYouHui\nwait 0.1\n" +
            "click " + Shop + "Grid/ItemTemplate(Clone)/Buy\nwait 0.1\nclick " + ItemBuy + "Buy\nwait 0.1\n" +
            "show " + Mid + "_PanelBuyToken(Clone)/Items/Pack4\n" + Token);
        // The fourth pack there reads 360 tokens for 30, and the balance is still 0.
        Assert.Contains("Pack4\n  Num \"360\"\n  RMB\n    Cost \"30\"", output);
        Assert.Contains("Token \"0\"", output);
    }

    [Fact]
    public void TenDayBundleRaisesTheLifeMaximumAndCannotBeBoughtAgainInItsWindow()
    {
        // From 250 tokens and 10 lives, bundle 8500 is bought and read after 1.1 s, and then the
        // shop is opened again.
        string output = GameHost.Play("wait 6\nclick UIRoot/LowerLeft/ShangCheng\n" +
            "click " + Shop + "Bundles/Bundle8500/BuyUI/Buy\nwait 0.1\nclick " + ItemBuy + "Buy\nwait 1.1\n" + Life + Token +
            "show " + Shop + "Bundles/Bundle8500/TimeUI\nclick " + Shop + "Close\nclick UIRoot/LowerLeft/ShangCheng\nwait 0.1\n" +
            "click " + Shop + "Bundles/Bundle8500/BuyUI/Buy\n", Saved("daibi\t250\nlife\t10\n" + Now));
        // After the buy there are 40 lives of a 40 maximum and 150 tokens left, so the bundle cost
        // 100.
        Assert.Contains("Life \"40/40\"", output);
        Assert.Contains("Token \"150\"", output);
        // The bundle's TimeUI shows its ten days, and its Buy button is inactive when the shop
        // reopens.
        Assert.Contains("Time \"10天\"", output);
        Assert.Contains("cannot click " + Shop + "Bundles/Bundle8500/BuyUI/Buy: it is inactive", output);
    }

    [Fact]
    public void BackpackUsesALifeItemBelowTheMaximumOnly()
    {
        // One use: select the backpack cell, then press Use in its tips panel.
        string use = "click " + Mid + "PanelBeiBao/Grid/ItemTemplate(Clone)\nwait 0.1\nclick " + Mid + "PanelBeiBao/Tips/Use\nwait 0.1\n";
        string output = GameHost.Play("wait 6\nclick UIRoot/LowerLeft/BeiBao\nwait 0.1\nshow " + Mid + "PanelBeiBao/Grid\n" +
            use + Life + use + Life + Tip + use + Life + Tip,
            Saved("item_8013\t3\nlife\t20\n" + Now));
        Assert.Contains("ItemTemplate(Clone) [item_8013]\n    Count \"x3\"", output);
        // +6 a use: 20, 26, 32; at 32 of 30 the third use is refused.
        Assert.Contains("Life \"26/30\"", output);
        Assert.Equal(2, Count(output, "Life \"32/30\""));
        Assert.Contains("生命已满，不能使用", output);
    }

    [Fact]
    public void TooFewLivesToEnterOffersLivesForTokensAndThenEnters()
    {
        string buy = Mid + "_PanelBuyLife1(Clone)/";
        // On level 1 with 1 life and 50 tokens, Start opens the buy-life panel instead of the
        // level.
        string output = GameHost.Play("wait 6\nclick DragMap/Items/Level1/Entry\nwait 0.5\n" +
            "click " + Mid + "_PanelLevelPre(Clone)/Start\nwait 0.1\nshow " + buy + "DescRoot1\nshow " + buy + "Total\n" +
            "click " + buy + "Buy\nwait 3\nshow Main\n",
            Saved("daibi\t50\nlife\t1\n" + Now));
        // Two lives short, 5 tokens a life.
        Assert.Contains("还需2点生命才能进入关卡", output);
        Assert.Contains("Total \"10\"", output);
        // After the buy and 3 s, the object Main exists, which shows the level was entered.
        Assert.DoesNotContain("no object Main", output);
    }

    [Fact]
    public void BuyLifeFromTheMapSpendsTokensAndAddsLives()
    {
        string buy = Mid + "_PanelBuyLife1(Clone)/";
        // Two Adds on top of the panel's first life buy 3 lives at 5 tokens each, 15 in all,
        // leaving 4 lives and 35 tokens.
        string output = GameHost.Play("wait 6\nclick UIRoot/UpperLeft/GameEnter/LifeAdd\nwait 0.1\nshow " + buy + "DescRoot\n" +
            "click " + buy + "Add\nclick " + buy + "Add\nshow " + buy + "Total\nclick " + buy + "Buy\nwait 0.1\n" + Life + Token,
            Saved("daibi\t50\nlife\t1\n" + Now));
        Assert.Contains("现有生命1点", output);
        Assert.Contains("Total \"15\"", output);
        Assert.Contains("Life \"4/30\"", output);
        Assert.Contains("Token \"35\"", output);
    }

    /// <summary>
    /// Asks for pack 1 from the token panel, claims the newbie gift and presses TestPay, then reads
    /// the tokens, the gift button and the backpack.
    /// </summary>
    const string RealMoney = "wait 6\nclick UIRoot/UpperLeft/GameEnter/TokenAdd\nwait 0.1\n" +
        "click " + Mid + "_PanelBuyToken(Clone)/Items/Pack1\nwait 0.1\n" + Token +
        "click UIRoot/UpperRight/ButtonNewbieGift\nwait 0.1\nclick " + Mid + "_PanelNewbieGift(Clone)/Claim\nwait 0.1\n" +
        "click UIRoot/LowerLeft/TestPay\nwait 0.1\n" + Token + "show UIRoot/UpperRight/ButtonNewbieGift\n" +
        "click UIRoot/LowerLeft/BeiBao\nwait 0.1\nshow " + Mid + "PanelBeiBao/Grid\n";

    [Fact]
    public void RealMoneyOffersReachThePayPluginWhichAnswersUnpaid()
    {
        // Without the third argument, the pay plugin answers unpaid.
        string output = GameHost.Play(RealMoney);
        // Each request prints as PayMethod with its number and the answer, where 0 means unpaid.
        Assert.Contains("PayMethod 1: 0", output);
        Assert.Contains("PayMethod 12: 0", output);
        Assert.Contains("PayMethod 13: 0", output);
        // The tokens read 0 both times, the gift button stays, and the backpack has no cells.
        Assert.Equal(2, Count(output, "Token \"0\""));
        Assert.Contains("ButtonNewbieGift [btn_newbiegift]", output);
        Assert.DoesNotContain("ItemTemplate(Clone)", output);
    }

    [Fact]
    public void RealMoneyOffersGrantTheGoodsOnceWhenPaid()
    {
        // Passing true makes the pay plugin answer paid.
        string output = GameHost.Play(RealMoney, GameHost.NewDataFolder(), true);
        Assert.Contains("PayMethod 1: 1", output);
        // Pack 1 is 60 tokens; the newbie gift adds 500 and five each of 8000, 8004, 8010 and 8013.
        Assert.Contains("Token \"60\"", output);
        Assert.Contains("Token \"560\"", output);
        // Once the gift is paid for, its button is hidden.
        Assert.Contains("ButtonNewbieGift (hidden)", output);
        // Four backpack cells read x5, one for each gift item.
        Assert.Equal(4, Count(output, "Count \"x5\""));
    }

    /// <summary>
    /// Clicks level 4's locked entry with level 4 saved as the current level; Unlock is the panel
    /// that the click opens.
    /// </summary>
    const string Lock = "wait 6\nclick DragMap/Items/Level4/Entry\nwait 0.1\n";
    const string Unlock = Mid + "_PanelUnlockLevel(Clone)/";
    /// <summary>
    /// Reads the lock, then enters the level and reads the level number in the pre-level panel.
    /// </summary>
    const string After = "wait 0.1\nshow DragMap/Items/Level4/Entry/Lock\nclick DragMap/Items/Level4/Entry\nwait 0.5\n" +
        "show " + Mid + "_PanelLevelPre(Clone)/Level\n";

    [Fact]
    public void UnlockByTapsWaitsOutTheCooldownBetweenTaps()
    {
        // The first tap from zero gives 1 of 3 and a countdown just under an hour, and it turns
        // off the Tap collider, so a second tap is refused and the lock stays.
        string refused = GameHost.Play(Lock + "click " + Unlock + "TapWay/Tap\nwait 0.1\nshow " + Unlock + "TapWay\n" +
            "click " + Unlock + "TapWay/Tap\nshow DragMap/Items/Level4/Entry/Lock\n",
            Saved("currentLevelId\t4\n"));
        Assert.Contains("Progress \"1/3\"", refused);
        Assert.Contains("CountDown \"请等待00:59:59\"", refused);
        Assert.Contains("cannot click " + Unlock + "TapWay/Tap: its collider is disabled", refused);
        Assert.Contains("Lock [level_lock]", refused);

        // With 2 taps saved, the third tap completes the count and Smash removes the lock.
        string output = GameHost.Play(Lock + "show " + Unlock + "TapWay/Progress\nclick " + Unlock + "TapWay/Tap\nwait 0.1\n" +
            "click " + Unlock + "TapWay/Smash\n" + After, Saved("currentLevelId\t4\ncurrentZasuoCount\t2\n"));
        Assert.Contains("Progress \"2/3\"", output);
        Assert.Contains("Lock (hidden)", output);
        Assert.Contains("Level \"4\"", output);
    }

    [Fact]
    public void UnlockByStarsNeedsEnoughStars()
    {
        // 3 + 2 = 5 of the 6 stars needed, so Enough stays inactive.
        string refused = GameHost.Play(Lock + "show " + Unlock + "StarWay/Progress\nclick " + Unlock + "StarWay/Enough\n",
            Saved("currentLevelId\t4\nlevel_star_1\t3\nlevel_star_2\t2\n"));
        Assert.Contains("Progress \"5/6\"", refused);
        Assert.Contains("cannot click " + Unlock + "StarWay/Enough: it is inactive", refused);

        // 3 + 3 = 6 stars are enough to unlock.
        string output = GameHost.Play(Lock + "click " + Unlock + "StarWay/Enough\n" + After,
            Saved("currentLevelId\t4\nlevel_star_1\t3\nlevel_star_2\t3\n"));
        Assert.Contains("Lock (hidden)", output);
        Assert.Contains("Level \"4\"", output);
    }

    [Fact]
    public void UnlockByTokensSpendsThem()
    {
        // 19 tokens are too few: the token panel opens, and both the balance and the lock stay as
        // they were.
        string refused = GameHost.Play(Lock + "click " + Unlock + "TokenWay/Token\nwait 0.1\n" + Token +
            "show " + Mid + "_PanelBuyToken(Clone)/Close\nshow DragMap/Items/Level4/Entry/Lock\n",
            Saved("currentLevelId\t4\ndaibi\t19\n"));
        Assert.Contains("Token \"19\"", refused);
        Assert.Contains("\nClose\n", refused);
        Assert.Contains("Lock [level_lock]", refused);

        // 25 tokens leave 5, so unlocking costs 20, one more than the 19 that were refused.
        string output = GameHost.Play(Lock + "click " + Unlock + "TokenWay/Token\n" + Token + After,
            Saved("currentLevelId\t4\ndaibi\t25\n"));
        Assert.Contains("Token \"5\"", output);
        Assert.Contains("Lock (hidden)", output);
        Assert.Contains("Level \"4\"", output);
    }

    // Level 3 has 90 s: one drop starts the clock, and at 0 the failure popup offers to continue.
    const string OutOfTime = "wait 6\nclick DragMap/Items/Level3/Entry\nwait 0.5\nclick " + Mid + "_PanelLevelPre(Clone)/Start\n" +
        "wait 3\nkey Space\nwait 92\nshow " + Mid + "PanelPopup/NoTime\nclick " + Mid + "PanelPopup/Continue\nwait 0.1\n" +
        "show " + Mid + "PanelPopup\nshow UIRoot/Limit/Time\n";

    [Fact]
    public void ContinueInALevelUsesItem8010OrElseAsksThePayPlugin()
    {
        // With one item_8010 saved, continuing uses it: the popup closes, the clock reads 24 or 25
        // just afterwards, and no payment is asked for.
        string output = GameHost.Play(OutOfTime, Saved("currentLevelId\t3\nitem_8010\t1\n"));
        Assert.Contains("NoTime \"Out of time.\"", output);
        Assert.Contains("PanelPopup (hidden)", output);
        Assert.Matches("Time \"2[45]\"", output);
        Assert.DoesNotContain("PayMethod", output);

        // Without the item the pay plugin is asked and answers unpaid, so the popup stays with its
        // NoTime line and the clock at 0.
        string unpaid = GameHost.Play(OutOfTime, Saved("currentLevelId\t3\n"));
        Assert.Contains("PayMethod 11: 0", unpaid);
        Assert.Contains("  NoTime \"Out of time.\"", unpaid);
        Assert.Contains("Time \"0\"", unpaid);

        // When paid, continuing works as it does with the item.
        string paid = GameHost.Play(OutOfTime, Saved("currentLevelId\t3\n"), true);
        Assert.Contains("PayMethod 11: 1", paid);
        Assert.Contains("PanelPopup (hidden)", paid);
        Assert.Matches("Time \"2[45]\"", paid);
    }
}
