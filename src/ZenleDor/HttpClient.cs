/*
 * Sends byte payloads by HTTP POST through Unity's WWW and hands each finished reply to a callback
 * from a polling loop. POST runs as a coroutine that waits for its request to finish and then
 * queues it. Update must be called regularly to drain the queue: it passes the bytes on success,
 * or a null array with the error text on failure, along with the seconds since the request began.
 * The first Set-Cookie from a reply to a passport-flagged request is kept and sent as a Cookie
 * header on every later request.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

namespace ZenleDor
{
    /// <summary>
    /// Pairs a finished request with its protocol flag and the Time.time at which POST started it.
    /// </summary>
    public class WWWInfo
    {
        public WWW _www;
        public byte _protocol;
        public float _time;

        public WWWInfo()
        {
        }
    }

    public class HttpClient
    {
        public delegate bool OnResponesDelegate(byte[] bytes, byte protocol, string error, float deltaTime);

        public OnResponesDelegate onResponesDelegate;
        private Dictionary<string, string> headers;
        private string url;
        private List<WWWInfo> mWWWList = new List<WWWInfo>();

        public HttpClient(string url)
        {
            this.url = url;
            headers = new Dictionary<string, string>();
        }

        ~HttpClient()
        {
            mWWWList.Clear();
            mWWWList = null;
            headers = null;
        }

        /// <summary>
        /// The query string carries the open ID and the protocol flag as ID and pro. The entry is
        /// only added after the yield, so every queued request has already finished.
        /// </summary>
        public IEnumerator POST(byte[] byteStream, byte protocol = 0)
        {
            WWW www = null;
            WWWInfo wwwinfo = new WWWInfo();
            wwwinfo._time = Time.time;
            www = new WWW(url + "?ID=" + GH_Application.mOpenID + "&pro=" + protocol, byteStream, headers);
            yield return www;
            wwwinfo._www = www;
            wwwinfo._protocol = protocol;
            mWWWList.Add(wwwinfo);
        }

        public void Update()
        {
            WWW www = null;
            byte protocol = 0;
            byte[] data = null;
            float startTime = 0f;
            int index = 0;
            // total is refreshed after each removal, and index only advances when an entry is
            // kept, so a removal does not skip the entry that moves into its place.
            int total = mWWWList.Count;
            while (index < total)
            {
                www = mWWWList[index]._www;
                protocol = mWWWList[index]._protocol;
                if (www.isDone && www.error == null)
                {
                    data = PickByteData(www);
                    // Only replies to a passport-flagged request can set the stored cookie.
                    StorageHeader(www, protocol == (byte)go_gh.GO_GH_FLAG_PASSPORT);
                    startTime = mWWWList[index]._time;
                    mWWWList.RemoveAt(index);
                    // Elapsed time is measured in game seconds from the moment POST started.
                    if (data != null && onResponesDelegate != null)
                    {
                        onResponesDelegate(data, protocol, string.Empty, Time.time - startTime);
                    }
                    total = mWWWList.Count;
                }
                else
                {
                    if (www.error != null)
                    {
                        if (onResponesDelegate != null)
                        {
                            onResponesDelegate(null, protocol, www.error, Time.time - mWWWList[index]._time);
                        }
                        mWWWList.RemoveAt(index);
                        total = mWWWList.Count;
                        Debug.LogError("error: " + www.error);
                    }
                    else
                    {
                        index++;
                    }
                }
                www.Dispose();
            }
        }

        /// <summary>
        /// Keeps the first cookie only, taking the text before the first ';'. Example: "sid=1;
        /// path=/" stores "sid=1".
        /// </summary>
        private void StorageHeader(WWW www, bool login = false)
        {
            if (headers.ContainsKey("Cookie"))
                return;
            if (!www.responseHeaders.ContainsKey("SET-COOKIE") || !login)
                return;
            string cookie = www.responseHeaders["SET-COOKIE"];
            string[] parts = Regex.Split(cookie, ";");
            headers.Add("Cookie", parts[0]);
        }

        private byte[] PickByteData(WWW www)
        {
            return www.bytes;
        }
    }
}
