// Stand-in for the Umeng analytics SDK's Analytics class (outside code, not in the repository).
using System;
using System.Globalization;

namespace Umeng
{
    // Sends nothing: each call is printed to stderr as "Umeng: <call>", e.g. "Umeng: onPause()".
    public class Analytics
    {
        public static string AppKey;
        public static string ChannelId;

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            AppKey = appKey;
            ChannelId = channelId;
            Record("StartWithAppKeyAndChannelId", appKey, channelId);
        }

        public static void SetLogEnabled(bool value)
        {
            Record("SetLogEnabled", value);
        }

        public static void onResume(string appKey, string channelId)
        {
            Record("onResume", appKey, channelId);
        }

        public static void onPause()
        {
            Record("onPause");
        }

        public static void onKillProcess()
        {
            Record("onKillProcess");
        }

        protected static void Record(string method, params object[] args)
        {
            string[] values = new string[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                values[i] = Convert.ToString(args[i], CultureInfo.InvariantCulture);
            }
            string call = method + "(" + string.Join(", ", values) + ")";
            Console.Error.WriteLine("Umeng: " + call);
        }
    }
}
