/*
 * Holds the game's global settings as static fields and runs startup, per-frame network polling,
 * scene changes and text helpers. Init is reached through the lazily created instance. It loads
 * config tables, registers value-change and response handlers, and builds the HTTP clients from
 * mServerIP, so the static flags and server address must be set before it runs. Update must then
 * be called each frame to pump those clients and the life timer. RunLevel records the chosen level
 * in mEnterLevelID, which Replay reuses, while LoadTXTFile and the time and text helpers stand
 * alone.
 */
using UnityEngine;
using System;
using System.IO;
using ZenleDor;

public class GH_Application
{
    public GameObject mNull;
    public static bool MIState = false;   //移动短代状态
    public static bool mEnableNet = true;
    public static bool mEnableMobileNet = false;
    public static bool mEnableServerSimulate = false;
    public static bool mEnablePlatform = true;
    public static int mCurrentNewbieLevel = -1;

    public static int mEnterLevelID = -1;       //进入的关卡

    public static int mPlayerID = -1; // Player ID


    public static float AUDIO_MAX = 1.0f;        //关卡正常音量
    public static float AUDIO_NORMAL = 0.9f;        //关卡正常音量
    public static float AUDIO_HALF = 0.8f;         //整存关卡通过时
    public static float AUDIO_WHISPER = 0.75f;          //耳语，低到若不可闻

    public static string mOpenID = string.Empty;
    public static string mOpenKey = string.Empty;
    public static string mPF = string.Empty;
    public static string mPFKey = string.Empty;
    public static string mPROCPARA = string.Empty;

    public static string mServerIP = string.Empty;
    public static string mMobileServerURL = string.Empty;   // from the system table

    static public HttpClient mHttpClient;
    static public HttpClient mHttpClientToPlatform;
    static public HttpClient mMobileHttpClient;
    static public int mSynId;

    public static int mVersion = 20150108;
    /// <summary>
    /// Names the subfolder under persistentDataPath where LoadTXTFile looks for downloaded tables
    /// before falling back to built-in resources.
    /// </summary>
    public static string mVersionBufferFolderName = "1.1.x";
    public static bool mEnableMusic = true;
    public static bool mEnableSound = true;

    public static emMobileType mMobileType = emMobileType.mt_default;

    public static int version
    {
        get { return GH_Application.mVersion; }
    }

    /// <summary>
    /// Creates the single instance on first access; the constructor is private, so this is the only
    /// way to reach Init and Update.
    /// </summary>
    public static GH_Application instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new GH_Application();
            }
            return mInstance;
        }
    }
    
    // Default Constructor.
    private GH_Application()
    {
    }

    ~GH_Application()
    {
    }

    /// <summary>
    /// 读取TXT文件信息
    /// </summary>
    /// <param name="path"></param>
    /// <param name="fileName"></param>
    /// <returns></returns>
    public static string LoadTXTFile(string path, string fileName)
    {
        string strXmlString = string.Empty;
        // With packaged resources on, only the built-in TextAsset named fileName is read, and a
        // missing asset gives an empty string. Otherwise a file in the version folder, such as
        // persistentDataPath/1.1.x/obj_define.txt, takes precedence over the built-in copy.
        if (GH_UpdateCkeck.USE_PACKAGE_RES)
        {
            TextAsset ta = Resources.Load(fileName) as TextAsset;
            if (ta == null)
            {
                return strXmlString;
            }
            strXmlString = ta.text;
        }
        else
        {
            string fullName = Application.persistentDataPath + "/" + GH_Application.mVersionBufferFolderName + "/" + fileName + ".txt";
            if (File.Exists(fullName))
            {
                FileStream stream = new FileStream(fullName, FileMode.Open);
                if (stream == null)
                {
                    return string.Empty;
                }
                StreamReader sr = new StreamReader(stream);
                strXmlString = sr.ReadToEnd();
                stream.Close();
                sr.Close();
            }
            else
            {
                // There is no downloaded copy for this version, so the asset built into the player
                // is used.
                TextAsset ta = Resources.Load(fileName) as TextAsset;
                if (ta == null)
                {
                    return strXmlString;
                }
                strXmlString = ta.text;
            }
        }
        // CRLF line endings are read as LF, so every table's rows keep their line indices.
        return strXmlString.Replace("\r\n", "\n");
    }

    /// <summary>
    /// 时间处理成案例显示
    /// </summary>
    /// <param name="second"></param>
    /// <returns></returns>
    public static string TimeFormat(int second)
    {
        int intHour = 0;
        int intMinute = 0;
        int intSecond = 0;
        string strHour = string.Empty;
        string strMinute = string.Empty;
        string strSecond = string.Empty;
        // Zero seconds yields an empty string rather than "00:00".
        if (second == 0)
        {
            return string.Empty;
        }
        // Hours are split off first so that minutes stay below 60, but only minutes and seconds
        // are printed. For 3725 seconds this gives hour 1, minute 2 and second 5, and returns
        // "02:05".
        intHour = second / 3600;
        intMinute = (second - intHour * 3600) / 60;
        intSecond = (second - intHour * 3600) % 60;

        if (intMinute < 10)
        {
            strMinute = "0" + intMinute + ":";
        }
        else
        {
            strMinute = intMinute + ":";
        }

        if (intSecond < 10)
        {
            strSecond = "0" + intSecond;
        }
        else
        {
            strSecond = intSecond.ToString();
        }

        return strMinute + strSecond;
    }

    /// <summary>
    /// 时间处理成案例显示
    /// </summary>
    /// <param name="second"></param>
    /// <returns></returns>
    public static string TimeFormat1(int second)
    {
        int intHour = 0;
        int intMinute = 0;
        int intSecond = 0;
        string strHour = string.Empty;
        string strMinute = string.Empty;
        string strSecond = string.Empty;
        if (second == 0)
        {
            return string.Empty;
        }
        // This uses the same split as TimeFormat but keeps the hour. For example, 3725 seconds
        // returns "01:02:05", and 36000 seconds returns "10:00:00" because hours of 10 or more get
        // no padding.
        intHour = second / 3600;
        intMinute = (second - intHour * 3600) / 60;
        intSecond = (second - intHour * 3600) % 60;

        if (intHour < 10)
        {
            strHour = "0" + intHour + ":";
        }
        else
        {
            strHour = intHour + ":";
        }
        if (intMinute < 10)
        {
            strMinute = "0" + intMinute + ":";
        }
        else
        {
            strMinute = intMinute + ":";
        }

        if (intSecond < 10)
        {
            strSecond = "0" + intSecond;
        }
        else
        {
            strSecond = intSecond.ToString();
        }

        return strHour + strMinute + strSecond;
    }

    public static string TextFilter(string str)
    {
        int intCode = 0;
        bool result = false;
        // Each UTF-16 code unit is tested against the allowed ranges below, and one outside all of
        // them is replaced by a space. One char becomes one char, so the length and indices stay
        // fixed, and an emoji stored as a surrogate pair becomes two spaces. A null str throws on
        // str.Length.
        for (int i = 0, j = str.Length; i < j; ++i)
        {
            intCode = Convert.ToInt32(str[i]);
            result = false;
            // [0 , 1279] Basic Latin, Latin-1 Supplement, Latin Extended-A, Latin Extended-B, IPA Extensions, Spacing Modifier Letters, Combining Diacritical Marks, Greek, Cyrillic, Cyrillic Supplementary, Armenian, Hebrew, Arabic, Syriac, Thaana
            if (intCode >= 0 && intCode <= 1279)
            {
                result = true;
            }
            // [8192 , 8303] Combining Diacritical Marks for Symbols
            else if (intCode >= 8192 && intCode <= 8303)
            {
                result = true;
            }
            // [8448 , 8959] Letterlike Symbols, Number Forms, Arrows, Mathematical Operators, Miscellaneous Technical
            else if (intCode >= 8448 && intCode <= 8959)
            {
                result = true;
            }
            // [9312 , 9471] Enclosed Alphanumerics
            else if (intCode >= 9312 && intCode <= 9471)
            {
                result = true;
            }
            // [9632 , 9983] Geometric Shapes, Miscellaneous Symbols, Dingbats
            else if (intCode >= 9632 && intCode <= 9983)
            {
                result = true;
            }
            // [12289, 12591] CJK Symbols and Punctuation, Hiragana, Katakana
            else if (intCode >= 12289 && intCode <= 12591)
            {
                result = true;
            }
            // [12800, 13055] Enclosed CJK Letters and Months
            else if (intCode >= 12800 && intCode <= 13055)
            {
                result = true;
            }
            // [19968, 40895] CJK Unified Ideographs
            else if (intCode >= 19968 && intCode <= 40895)
            {
                result = true;
            }
            // [65280, 65519] Halfwidth and Fullwidth Forms 
            else if (intCode >= 65280 && intCode <= 65519)
            {
                result = true;
            }
            else
            {
                // Replace changes every occurrence, so later copies of this character are already
                // spaces (code 32, which is accepted) when the loop reaches them.
                str = str.Replace(((char)intCode).ToString(), " ");
            }
        }

        return str;
    }



    /// <summary>
    /// 主要是初始化全局静态类
    /// </summary>
    /// <returns></returns>
    public bool Init()
    {
        // Android is capped at 30 frames per second; other platforms keep their default.
        if (Application.platform == RuntimePlatform.Android)
        {
            Application.targetFrameRate = 30;
        }

        // 加载所有的统计信息
        GH_LevelCountManager.Instance().LoadAll(@"LevelCount\");
        // 获取设备的唯一标识
        string strDeviceUniqueID = SystemInfo.deviceUniqueIdentifier;
        // The response handlers are initialised here, before the clients that route replies to
        // their OnResponse methods are created.
        Net_Response.Init();
        Platform_Response.Init();
        Mobile_Response.Init();

        GH_LocalServerSimulateProcess.Init();

        // Player init
        GH_ServerPlayer.Instance().Init();

        // Config tables are read from GH_URL.ConfigFilePath and its gui and gdrop subfolders
        // before the level map and shop are used below.
        GH_ObjDefineManager.instance.Load(GH_URL.ConfigFilePath, "obj_define");
        GH_GameEnterUILevelConfig.Instance().Load(GH_URL.ConfigFilePath + "gui\\", "UI_level_define");
        GH_GameStageDropDriver.instance.LoadScoreConfig(GH_URL.ConfigFilePath + "gdrop\\", "gd_base_config");
        GH_GameStageDropDriver.instance.LoadLevelConfig(GH_URL.ConfigFilePath + "gdrop\\", "gd_level_config");
        GH_ServerConfig.Load(GH_URL.ConfigFilePath, "local_server_config");
        GH_ServerConfig.LoadLock(GH_URL.ConfigFilePath, "local_server_lock");
        // The web player reads its platform details in place of the system table.
        if (Application.platform == RuntimePlatform.WindowsWebPlayer)
        {
            PlatformInfo.mInstance.LoadPlatFormInfo();
        }
        else
        {
            GH_GameStageDropDriver.instance.LoadSystemInfo(GH_URL.ConfigFilePath, "system");
        }

        // Offline mode unlocks every level on the drag map and sets the player's highest level to
        // the map's item count, so a map with 40 items gives a maxLevelID of 40.
        if (!mEnableNet)
        {
            GH_DragMap map = GH_GameObject_Ref.instance.mDropMap.GetComponent<GH_DragMap>();
            map.EnableLevelEnterAll();
            GH_LocalPlayer.Instance().maxLevelID = map.mItems.Count;
        }

        // Handlers are attached with +=, so each further call to Init adds another subscription
        // here and on the HTTP responses.
        GH_BezierMovingSprite.mMovingEndDelegate += new GH_BezierMovingSprite.MovingEndDelegate(GH_StaticFunction.OnScoreDelegate);

        GH_LocalPlayer.Instance().onValueChanged[(int)EM_PropName.grading] += new GH_LocalPlayer.OnValueChaged(GH_StaticFunction.OnGradingChanged);
        GH_LocalPlayer.Instance().onValueChanged[(int)EM_PropName.life] += new GH_LocalPlayer.OnValueChaged(GH_StaticFunction.OnLifeChanged);
        GH_LocalPlayer.Instance().onValueChanged[(int)EM_PropName.lifemaxnum] += new GH_LocalPlayer.OnValueChaged(GH_StaticFunction.OnMaxLifeChanged);
        GH_LocalPlayer.Instance().onValueChanged[(int)EM_PropName.totalstar] += new GH_LocalPlayer.OnValueChaged(GH_StaticFunction.OnTotalStarChanged);

        if (!mEnableNet)
        {
            GH_GameObject_Ref.instance.mMaskLayer.SetActive(false);
        }

        GameShopReadData.Load();
        GameShop.LoadShopData("2");

        // Both clients target the same endpoint, built from the value of mServerIP at this moment;
        // changing mServerIP after Init does not move them. They differ only in the response
        // handler attached below.
        mHttpClient = new HttpClient(GH_Application.mServerIP + "td/do");
        mHttpClientToPlatform = new HttpClient(GH_Application.mServerIP + "td/do");

        mHttpClient.onResponesDelegate += new HttpClient.OnResponesDelegate(Net_Response.OnResponse);
        mHttpClientToPlatform.onResponesDelegate += new HttpClient.OnResponesDelegate(Platform_Response.OnResponse);

        // The mobile client is created only when mobile networking is on and the build is not a
        // Windows standalone player; otherwise mMobileHttpClient stays null.
        if (mEnableMobileNet && Application.platform != RuntimePlatform.WindowsPlayer)
        {
            mMobileHttpClient = new HttpClient(mMobileServerURL);
            mMobileHttpClient.onResponesDelegate += new HttpClient.OnResponesDelegate(Mobile_Response.OnResponse);
        }

        MobilePay.GetMobileType();


        // This is set only after every step above has run, and Init always returns true.
        mInit = true;

        return true;
    }



    /// <summary>
    /// Must run every frame after Init, and any client that is still null is skipped. The mobile
    /// client is polled only while mEnableServerSimulate is also on, and the life timer advances by
    /// timeDelta.
    /// </summary>
    public void Update(float timeDelta)
    {
        if (mHttpClient != null)
        {
            mHttpClient.Update();
        }
        if (mHttpClientToPlatform != null)
        {
            mHttpClientToPlatform.Update();
        }
        if (mEnableServerSimulate && mMobileHttpClient != null)
        {
            mMobileHttpClient.Update();
        }
        GH_LifeEX.Instance().Update(timeDelta);
    }

    /// <summary>
    /// Backing field for instance; it stays null until first access.
    /// </summary>
    protected static GH_Application mInstance = null;


    //(Login 登录)
    public static bool mLogin = false;
    public static bool mInit = false;

    public static int mEnterMainTime = 0;
    public static bool mShowLevelContinue = false;  //可连胜显示，是背景连胜时的标记
    public static C2GS_PROTOCOL mLastEmptyMsg;
    
    static public void InitQGameMessage()
    {
    }
    
    /// <summary>
    /// Posts a login request carrying the device's unique identifier.
    /// </summary>
    static public void Login()
    {
        // 获取设备的唯一标识
        string strDeviceUniqueID = SystemInfo.deviceUniqueIdentifier;
        Net_Post.OnLoginPost(strDeviceUniqueID);
    }
    
   
    
    /// <summary>
    /// Does nothing when platform integration is off. Otherwise it sends the quit message and
    /// releases the helper only if the message wrapper was initialised, then closes the platform
    /// window URL.
    /// </summary>
    static public void ApplicationQuit()
    {
        if(!mEnablePlatform)
        {
            return;
        }
        if (QQGameMsgDllWrapper.bInit)
        {
            QQGameMsgDllWrapper.SendQuitMessage();
            QQGameMsgDllWrapper.ReleaseMsgHelper();
            string strLog = QQGameMsgDllWrapper.GetLastErrorLog();
        }
        PF_Window.CloseUrl();
    }

    static public bool Replay()
    {
        return RunLevel(GH_Application.mEnterLevelID);
    }

    /// <summary>
    /// Clears the level score, then loads the enterMap scene; the method always returns true.
    /// </summary>
    static public bool BackToMainScene()
    {
        GH_GameScore.Clear();
        Application.LoadLevel("enterMap");
        return true;
    }

    /// <summary>
    /// The id is stored first so that Replay can rerun it. The main scene loads asynchronously only
    /// if the level data for id loaded, but the method returns true either way.
    /// </summary>
    static public bool RunLevel(int id)
    {
        GH_Application.mEnterLevelID = id;
        if (GH_GameStageDropDriver.instance.LoadLevelDataByID(id))
        {
            Application.LoadLevelAsync("main");
        }
        return true;
    }
}
