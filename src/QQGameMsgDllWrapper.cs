/*
 * Declares P/Invoke entry points into the native QQGameMsgDllWrapper library and two user32
 * functions used for cross-process messaging. The static bInit flag starts false; every PF_Window
 * method does nothing until it is set.
 */
using System;
using System.Runtime.InteropServices;

// DLL包装类
public class QQGameMsgDllWrapper
{
    // 命令和参数定义，必须和DLL保持一致！
    enum E_CommandID
    {
        CS_GAME_EXIT = 1,		    // 通知游戏退出
        CS_NAVIGATE_URL = 3,    // 打开一个URL
    };

    // 是否初始化成功过
    public static bool bInit = false;

    // [DllImport("QQGameMsgDllWrapper")] 将定义的函数与外部组件(QQGameMsgDllWrapper.dll)做一个关联，然后定义函数为 public static extern.
    [DllImport("QQGameMsgDllWrapper")]
    public static extern int InitMsgHelper(string procName);//初始化进程间通信。

    /// <summary>
    /// Pairs with InitMsgHelper and releases what it set up.
    /// </summary>
    [DllImport("QQGameMsgDllWrapper")]
    public static extern int ReleaseMsgHelper();//释放资源

    // 打开某个URL
    [DllImport("QQGameMsgDllWrapper")]
    public static extern void OpenUrl(int nWidth, int nHeight, string title, int titleLen, string url, int urlLen);

    // 发送退出消息
    [DllImport("QQGameMsgDllWrapper")]
    public static extern void SendQuitMessage();

    // 获取调试日志
    [DllImport("QQGameMsgDllWrapper")]
    public static extern string GetLastErrorLog();

    /// <summary>
    /// Win32 PostMessage queues the message and returns without waiting; it returns nonzero on
    /// success.
    /// </summary>
    [DllImport("user32.dll")]
    public static extern int PostMessage(IntPtr hwnd, int wMsg, IntPtr wParam, int lParam);

    /// <summary>
    /// Returns 0 if the registration fails; otherwise the id is shared by every process that
    /// registers the same name.
    /// </summary>
    [DllImport("user32.dll")]
    public static extern int RegisterWindowMessage(string msgName);//application之间发送信息。
}
