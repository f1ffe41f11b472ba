// The QQ social panels: the heads on the map, friend rank, level rank, gifts, invite award, blue
// diamond. The platform and the game server can't be had: the platform's player info and friend list replies are
// fed to Platform_Response.OnResponse as the program's platform client hands them on, and each panel's reply to
// Net_Response.OnResponse, in the layout its reader defines, on the map scene loaded in this process.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

public class SocialTests : IDisposable
{
    // The game's statics outlive a test in this process: what a test changes is put back.
    readonly bool mEnableNet = GH_Application.mEnableNet;
    readonly bool mEnablePlatform = GH_Application.mEnablePlatform;

    public void Dispose()
    {
        GH_Application.mEnableNet = mEnableNet;
        GH_Application.mEnablePlatform = mEnablePlatform;
        GH_DragMap.mFriendRankForMap = false;
        GH_MapFriendManager.mMapFriendHead.Clear();
        GH_LocalServerSimulateProcess.func[(int)cmd_gh.ENTITIES_GH_REQUEST_FRIEND_RANK] = null;
        GH_LocalServerSimulateProcess.func[(int)cmd_gh.ENTITIES_GH_REQUEST_APPLY_INVITE_INFO] = null;
        GH_LocalPlayer lp = GH_LocalPlayer.Instance();
        lp.mMapFriendInfo.Clear();
        lp.name = string.Empty;
        lp.SetProperty(emPP.pp_isvip, 0);
        lp.SetProperty(emPP.pp_isvipyear, 0);
        lp.SetProperty(emPP.pp_viplevel, 0);
    }

    // The map after log-in through the simulated server (the shipped table: no platform).
    static void OpenMap()
    {
        GameHost.Boot();
        Engine.LoadScene("enterMap");
        Engine.Run(1f);
    }

    // The map with the platform on, after its replies: the player's info (blue diamond level 3), then the friend
    // list, Anna, Bob (blue diamond level 2) and Cleo, to which the reader adds the player (id 0, as the simulated
    // server logs in).
    static void OpenMapWithFriends(string headUrl = "")
    {
        OpenMap();
        GH_Application.mEnablePlatform = true;
        // Level, game id, name, head address, blue diamond, yearly, luxury, its level, gender, one more.
        Platform("biissbbbbbb", (int)ZenleDor.PlatformProtocol.Protocol_ApplyPlatformInfo, 12, 0, "Me", "", 1, 0, 0, 3, 0, 0);
        // One more byte, the count, then a friend as the player's info from the game id on, two more bytes at the end.
        const string F = "issbbbbbb";
        Platform("bbh" + F + F + F, (int)ZenleDor.PlatformProtocol.Protocol_GetPlatformFriendInfo, 0, 3,
            101, "Anna", headUrl, 0, 0, 0, 2, 0, 0, 102, "Bob", "", 1, 0, 0, 2, 0, 0, 103, "Cleo", "", 0, 0, 0, 2, 0, 0);
    }

    // A platform reply: per letter of the layout a byte (b), a short (h) or an int (i), little-endian, or a
    // string (s) as its short length and its UTF-8 bytes.
    static void Platform(string layout, params object[] values)
    {
        List<byte> bytes = new List<byte>();
        for (int i = 0; i < layout.Length; i++)
        {
            byte[] field = layout[i] == 's' ? Encoding.UTF8.GetBytes((string)values[i]) : BitConverter.GetBytes((int)values[i]);
            if (layout[i] == 's')
                bytes.AddRange(BitConverter.GetBytes((short)field.Length));
            bytes.AddRange(layout[i] == 'b' ? new[] { field[0] } : layout[i] == 'h' ? new[] { field[0], field[1] } : field);
        }
        Platform_Response.OnResponse(bytes.ToArray());
    }

    // A reply: the protocol byte, then little-endian ints, as the readers read them.
    static void Reply(GS2C_PROTOCOL protocol, params int[] ints)
    {
        List<byte> bytes = new List<byte>();
        bytes.Add((byte)protocol);
        foreach (int i in ints)
            bytes.AddRange(BitConverter.GetBytes(i));
        Net_Response.OnResponse(bytes.ToArray());
    }

    // The game server's part for a request that the simulated one does not answer: the ints each request carries
    // after its command byte are kept; the test gives the reply.
    static List<int> Asked(cmd_gh command)
    {
        List<int> asked = new List<int>();
        GH_LocalServerSimulateProcess.func[(int)command] = delegate(byte[] request)
        {
            for (int i = 2; i + 4 <= request.Length; i += 4)
                asked.Add(BitConverter.ToInt32(request, i));
            return true;
        };
        return asked;
    }

    static void Click(string path)
    {
        Engine.FindObject(path).GetComponent<tk2dUIItem>().SimulateClick();
        Engine.Step();
    }

    static void Click(GameObject panel, string path)
    {
        panel.transform.Find(path).GetComponent<tk2dUIItem>().SimulateClick();
        Engine.Step();
    }

    static string Text(GameObject panel, string path)
    {
        return panel.transform.Find(path).GetComponent<EasyFontTextMesh>().Text;
    }

    // A panel shown by name (GH_UIManager keeps the one shown).
    static GameObject Panel(string name)
    {
        return GH_UIManager.mUIDic[name];
    }

    [Fact]
    public void TheAnalyticsManagerIsOneHoweverOftenTheMapIsEnteredAndFollowsPauseAndResume()
    {
        GameHost.Boot();
        foreach (string scene in new[] { "init", "enterMap", "enterMap" })
        {
            Engine.LoadScene(scene);
            Engine.Run(1f);
        }
        GameObject umeng = Engine.FindObject("UmengManager");
        Assert.NotNull(umeng);
        Assert.Null(Engine.FindObject("UmengManager#2"));
        // A resume with no pause before it (as at a phone's start), then a pause.
        System.IO.TextWriter stderr = Console.Error;
        System.IO.StringWriter calls = new System.IO.StringWriter();
        Console.SetError(calls);
        umeng.SendMessage("OnApplicationPause", false, SendMessageOptions.RequireReceiver);
        umeng.SendMessage("OnApplicationPause", true, SendMessageOptions.RequireReceiver);
        Console.SetError(stderr);
        Assert.Matches("^Umeng: onResume\\(.*\\)\nUmeng: onPause\\(\\)\n$", calls.ToString().Replace("\r", ""));
    }

    [Fact]
    public void WithoutThePlatformTheGiftPanelOpensWithNoFriendsAndOfflineTheRankAndInvitePanelsOpen()
    {
        OpenMap();
        Click("UIRoot/UpperRight/ButtonGift");
        Assert.True(GH_PanelGameGift.isInit);
        GH_Application.mEnableNet = false;
        Click("UIRoot/UpperRight/ButtonFriendRank");
        Click("UIRoot/UpperRight/ButtonInviteAward");
        Assert.True(Panel("_PanelGameGift").activeInHierarchy);
        Assert.True(Panel("_PanelFriendRank").activeInHierarchy);
        Assert.True(Panel("_PanelInviteAward").activeInHierarchy);
    }

    [Fact]
    public void ThePlayersHeadAndTheFriendsHeadsStandOnTheMap()
    {
        OpenMapWithFriends();
        Assert.Equal("lz_pt3", Engine.FindObject("DragMap/MineHead/mLZ").GetComponent<tk2dSprite>().CurrentSprite.name);
        // The sign-in calendar's head is the player's too: four days signed of 31, today the fifth.
        Reply(GS2C_PROTOCOL.GS2C_SIGNIN_REQ, 1, 1, 31, 5, 15, 4, 0);
        Assert.Equal("lz_pt3", Panel("_PanelSign").transform.Find("Head/mLZ").GetComponent<tk2dSprite>().CurrentSprite.name);
        // The server took the friend list; its ranking by levels won places the friends' heads: id, rank, levels.
        Reply(GS2C_PROTOCOL.GS2C_FRIEND_DATA_SEND_REQ, 1);
        Reply(GS2C_PROTOCOL.GS2C_RANK_FRIEND_APPLY_REQ, 2, 0, 1, 5, 3, 0, 1, 5, 102, 2, 3, 101, 3, 3);
        MapPortrait bob = Engine.FindObject("DragMap/Items/Level3").GetComponentInChildren<MapPortrait>();
        Assert.Equal("lz_pt2", bob.mLZ.CurrentSprite.name);
        bob.mItem.SimulateHoverOver();
        Assert.Equal("Bob", Engine.FindObject("UIRoot/MouseTips/Text").GetComponent<EasyFontTextMesh>().Text);
    }

    [Fact]
    public void TheFriendRankShowsTheRowsInOrderAndMyRankByStarsOrLevels()
    {
        OpenMapWithFriends();
        List<int> asked = Asked(cmd_gh.ENTITIES_GH_REQUEST_FRIEND_RANK);
        Click("UIRoot/UpperRight/ButtonFriendRank");
        // Rank by stars: me 2nd of 4; rows id, rank, score in rank order.
        Reply(GS2C_PROTOCOL.GS2C_RANK_FRIEND_APPLY_REQ, 1, 0, 2, 20, 4, 102, 1, 30, 0, 2, 20, 101, 3, 10, 103, 4, 5);
        GameObject panel = Panel("_PanelFriendRank");
        Assert.Equal("我的排名: 2", Text(panel, "SelfRank"));
        List<string> rows = new List<string>();
        foreach (GameObject row in panel.GetComponent<GH_PanelGameRank>().mRankItemArray)
        {
            Assert.True(row.activeSelf);
            rows.Add(Text(row, "Rank") + " " + Text(row, "Name") + " " + Text(row, "Score") + " " + row.transform.localPosition.y);
        }
        Assert.Equal(new[] { "1 Bob 星星数: 30 75", "2 Me 星星数: 20 25", "3 Anna 星星数: 10 -25", "4 Cleo 星星数: 5 -75" }, rows);
        // The scroll reaches the last row: three rows below the first, 50 apart.
        Assert.Equal(150f, panel.transform.Find("Scroll").GetComponent<tk2dUIScrollableArea>().ContentLength);
        Assert.True(panel.transform.Find("Scroll/Content/Item/Vip").gameObject.activeSelf);
        Assert.Equal("lz_pt2", panel.transform.Find("Scroll/Content/Item/Vip").GetComponent<tk2dSprite>().CurrentSprite.name);
        // The level tab asks for the ranking by levels won: Anna first.
        Click(panel, "Level");
        Assert.Equal(new[] { 1, 0, 2, 0 }, asked);
        Assert.Equal("gamelevel_selected", panel.transform.Find("Level").GetComponent<tk2dSprite>().CurrentSprite.name);
        Reply(GS2C_PROTOCOL.GS2C_RANK_FRIEND_APPLY_REQ, 2, 0, 2, 4, 4, 101, 1, 6, 0, 2, 4, 102, 3, 3, 103, 4, 1);
        Assert.Equal("Anna 关卡数: 6", Text(panel, "Scroll/Content/Item/Name") + " " + Text(panel, "Scroll/Content/Item/Score"));
        Assert.Equal("InviteFriendClick", panel.transform.Find("Invite").GetComponent<tk2dUIItem>().SendMessageOnClickMethodName);
    }

    [Fact]
    public void TheGiftPanelShowsTheMessagesAndTheCountsOfSentAndAskedGifts()
    {
        OpenMapWithFriends();
        Click("UIRoot/UpperRight/ButtonGift");
        GameObject panel = Panel("_PanelGameGift");
        GH_PanelGameGift gift = panel.GetComponent<GH_PanelGameGift>();
        // Friends already asked: Anna, so 3 friends less 1 leaves 2 to ask.
        Reply(GS2C_PROTOCOL.GS2C_MESSAGE_APPLY_REQ, (int)emMessageType.mt_apply, 1, 101);
        Assert.Equal("2", Text(panel, "Select/ApplySendCount"));
        // The messages: message id, sender, type (Bob asks for a life, Cleo sent one), date; 104 is no friend.
        Reply(GS2C_PROTOCOL.GS2C_MESSAGE_APPLY_REQ, (int)emMessageType.mt_giftSend, 3, 7, 102, 1, 0, 6, 104, 2, 0, 8, 103, 2, 0);
        Assert.Equal(new[] { "Bob", "Cleo" }, gift.mMessageObj.ConvertAll(m => Text(m, "Name")));
        // Ask Bob for a life: 2 of 3 friends asked leaves 1.
        Click(panel, "Apply");
        Assert.True(gift.mGiftSelectObj.activeSelf);
        panel.transform.Find("Select/FriendScroll/Content").GetChild(2).GetComponent<tk2dUIItem>().SimulateClick();
        Click(panel, "Select/Confirm");
        Reply(GS2C_PROTOCOL.GS2C_SEND_OR_REQEST_REQ, (int)emMessageType.mt_apply, 1, 0);
        Assert.Equal("1", Text(panel, "Select/ApplySendCount"));
        Assert.False(gift.mGiftSelectObj.activeSelf);
        // Send Cleo a life: a first send may pick a friend; the reply gives the lives left to send today.
        Click(panel, "Send");
        panel.transform.Find("Select/FriendScroll/Content").GetChild(3).GetComponent<tk2dUIItem>().SimulateClick();
        Assert.Equal(new[] { 103 }, gift.mApplySendList);
        Click(panel, "Select/Confirm");
        Reply(GS2C_PROTOCOL.GS2C_SEND_OR_REQEST_REQ, (int)emMessageType.mt_giftSend, 1, 5);
        Assert.Equal("5", Text(panel, "Select/ApplySendCount"));
        // Answering Bob's request with a life takes his message away and one send.
        gift.mMessageObj[0].GetComponent<tk2dUIItem>().SimulateClick();
        Reply(GS2C_PROTOCOL.GS2C_MESSAGE_GIFT_SEND_REQ, 1);
        Assert.Equal("4", Text(panel, "Select/SendCount"));
        Assert.False(gift.mMessageObj[0].activeSelf);
        Assert.Equal(0f, gift.mMessageObj[1].transform.localPosition.y);
    }

    [Fact]
    public void TheInviteAwardShowsTheRewardsTheProgressAndTheInvitedFriendsAndClaimsAReward()
    {
        OpenMapWithFriends();
        List<int> asked = Asked(cmd_gh.ENTITIES_GH_REQUEST_APPLY_INVITE_INFO);
        Click("UIRoot/UpperRight/ButtonInviteAward");
        // Three rewards by a friend's level and three by friend count; rows id, levels won, invited (the player's
        // own row and 104, no friend, are left out of the list).
        Reply(GS2C_PROTOCOL.GS2C_INVITE_INFO_APPLY_REQ, 1, 3, 3, 4, 10, 50, 20, 100, 30, 200, 5, 100, 10, 300, 15, 500,
            101, 12, 1, 0, 6, 0, 104, 9, 1, 103, 4, 1);
        GameObject panel = Panel("_PanelInviteAward");
        Assert.Equal("4", Text(panel, "CurrentNum"));
        Assert.Equal("11", Text(panel, "LeftNum"));
        Assert.Equal("好友达到20关：100金豆", Text(panel, "LevelAward1"));
        Assert.Equal("邀请15位好友：500金豆", Text(panel, "NumAward2"));
        Assert.Equal(4 / 15f, panel.GetComponent<GH_PanelInviteAward>().mProgressBar.Value, 3);
        List<string> rows = new List<string>();
        Transform content = panel.transform.Find("FriendScroll/Content");
        for (int i = 0; i < content.childCount; i++)
        {
            GameObject row = content.GetChild(i).gameObject;
            if (row.activeSelf)
                rows.Add(Text(row, "Name") + " " + Text(row, "Level") + " " + row.transform.localPosition.y);
        }
        Assert.Equal(new[] { "Anna 12关 0", "Cleo 4关 -50" }, rows);
        // Claim the reward for 10 friends (sub-protocol 3, its row): the reply gives the tokens now held.
        Click(panel, "NumAward1");
        Assert.Equal(new[] { 1, 0, 0, 3, 0, 1 }, asked);
        Reply(GS2C_PROTOCOL.GS2C_INVITE_INFO_APPLY_REQ, 3, 1, 2, 420);
        Assert.Equal("420", Engine.FindObject("UIRoot/UpperLeft/GameEnter/Token").GetComponent<EasyFontTextMesh>().Text);
    }

    [Fact]
    public void TheBlueDiamondPanelShowsThePacksAndAClaimTurnsItsButtonOff()
    {
        OpenMapWithFriends();
        GH_LocalPlayer lp = GH_LocalPlayer.Instance();
        lp.SetProperty(emPP.pp_isvip, 1);
        lp.SetProperty(emPP.pp_isvipyear, 1);
        lp.SetProperty(emPP.pp_isvipluxury, 0);
        lp.SetProperty(emPP.pp_viplevel, 3);
        GH_Application.mEnablePlatform = true;
        // Today's packs claimable, newbie pack not claimed, growth pack claimed; then the packs in order:
        // luxury, yearly, newbie, growth (stage first), the seven daily ones.
        Reply(GS2C_PROTOCOL.GS2C_VIP_INFO_APPLY_REQ, 1, 1, 0, 1, 50, 1, 40, 2, 100, 3, 2, 60, 4,
            10, 1, 20, 1, 30, 1, 40, 2, 50, 2, 60, 3, 70, 3);
        GameObject panel = Panel("_PanelLanZuan");
        GH_LanZuan lz = panel.GetComponent<GH_LanZuan>();
        Assert.Equal("50金豆 + 1个道具", lz.mHaoHuaText.Text);
        Assert.Equal(Color.grey, lz.mHaoHuaText.color);
        Assert.Equal("40金豆 + 2个道具", lz.mNianFeiText.Text);
        Assert.Equal(Color.white, lz.mNianFeiText.color);
        Assert.Equal("100金豆 + 3个道具", lz.mXinShouText.Text);
        Assert.Equal("60金豆 + 4个道具", lz.mChengZhangText.Text);
        Assert.Equal("30金豆 + 1个道具", Text(panel, "MeiRi3/Text"));
        Assert.Equal(new[] { false, false, true, false, false, false, false }, Array.ConvertAll(lz.mLvlBG, b => b.activeSelf));
        Assert.True(lz.mButton_ApplyAll.collider.enabled);
        Assert.True(lz.mButton_VipNew.collider.enabled);
        Assert.False(lz.mButton_ChengZhang.collider.enabled);
        Assert.Equal("lz_xufei", lz.mKaiTongButton.CurrentSprite.name);

        // Claim today's packs: the reply gives the lives and tokens now held, and the button goes off.
        Click(panel, "ApplyAll");
        Reply(GS2C_PROTOCOL.GS2C_VIP_INFO_APPLY_REQ, 2, 1, 1, 31, 120, 0, 0, 0, 1);
        Assert.False(lz.mButton_ApplyAll.collider.enabled);
        Assert.Equal(Color.grey, lz.mButton_ApplyAll.mSprite.color);
        Assert.Equal("120", Engine.FindObject("UIRoot/UpperLeft/GameEnter/Token").GetComponent<EasyFontTextMesh>().Text);
        Assert.Equal(120, lp.GetProperty(emPP.pp_daibi));
        Assert.Equal(31, lp.GetProperty(emPP.pp_life));
    }

    [Fact]
    public void TheLevelRankShowsTheFriendsScoresBesideAResult()
    {
        OpenMapWithFriends();
        // Play level 1 and win it: the result panel opens with the level rank, hidden until its reply.
        Click("DragMap/Items/Level1/Entry");
        Click(Panel("_PanelLevelPre"), "Start");
        Engine.Run(3f);
        GH_GameStageDropDriver.instance.OnLevelFinished(true, 0);
        for (int i = 0; i < 30 && !GH_UIManager.mUIDic.ContainsKey("_PanelGameSuccess"); i++)
            Engine.Run(1f);
        Assert.True(Panel("_PanelGameSuccess").activeSelf);
        GameObject rank = Panel("_PanelRank");
        Assert.False(rank.activeSelf);
        // Friends' scores on the level, best first: id, rank, score.
        Reply(GS2C_PROTOCOL.GS2C_RANK_LEVEL_APPLY_REQ, (int)emRankType.rt_friend, 0, 2, 900, 1, 3, 102, 1, 1500, 0, 2, 900, 103, 3, 400);
        Assert.True(rank.activeSelf);
        List<string> rows = new List<string>();
        Transform content = rank.GetComponent<GH_PanelLevelRank>().mRankContent.transform;
        for (int i = 0; i < content.childCount; i++)
        {
            GH_PanelRankItemDefine row = content.GetChild(i).GetComponent<GH_PanelRankItemDefine>();
            if (row.gameObject.activeSelf)
                rows.Add(row.mRankText.Text + " " + row.mNameText.Text + " " + row.mRankItemText.Text + " " + row.transform.localPosition.y);
        }
        Assert.Equal(new[] { "1 Bob 1500 0", "2 Me 900 -50", "3 Cleo 400 -100" }, rows);
        Assert.Equal("2", rank.GetComponent<GH_PanelLevelRank>().mMyRankText.Text);
        // The heads load through the level scene's own loader: the map's went with the map.
        Assert.True(WWWResourceManager.instance != null);
    }

    [Fact]
    public void AFriendsHeadIconLoadsFromItsAddress()
    {
        // A loopback server answering with the head of a 64x48 PNG (signature and IHDR, which give the size).
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        string url = "http://127.0.0.1:" + port + "/head/101.png";
        List<string> asked = new List<string>();
        using (HttpListener server = new HttpListener())
        {
            server.Prefixes.Add("http://127.0.0.1:" + port + "/");
            server.Start();
            server.BeginGetContext(delegate(IAsyncResult ar)
            {
                HttpListenerContext context = server.EndGetContext(ar);
                lock (asked)
                    asked.Add(context.Request.Url.AbsolutePath);
                byte[] png = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52, 0, 0, 0, 64, 0, 0, 0, 48, 8, 6, 0, 0, 0 };
                context.Response.ContentType = "image/png";
                context.Response.OutputStream.Write(png, 0, png.Length);
                context.Response.Close();
            }, null);

            OpenMapWithFriends(url);
            Reply(GS2C_PROTOCOL.GS2C_RANK_FRIEND_APPLY_REQ, 1, 0, 1, 20, 2, 0, 1, 20, 101, 2, 10);
            GH_PanelRankItemDefine anna = Panel("_PanelFriendRank").GetComponent<GH_PanelGameRank>().mRankItemArray[1].GetComponent<GH_PanelRankItemDefine>();
            for (int i = 0; i < 250 && anna.mTexture.texture == null; i++)
            {
                Thread.Sleep(20);
                Engine.Step();
            }
            Assert.Equal(new[] { "/head/101.png" }, asked);
            Assert.Same(anna.mTexture.texture, WWWResourceManager.instance.GetResourceLoder("101")._tex2d);
        }
    }
}
