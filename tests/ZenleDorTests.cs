/*
 * Checks two parts of ZenleDor against known byte and network results. The first test writes a
 * fixed sequence with ByteStreamWriter, compares the raw bytes, and then reads them back in the
 * same order with ByteStreamReader. The second test starts a local HttpListener on a background
 * thread and sends three POSTs through HttpClient. It checks which replies reach the delegate and
 * which cookie each request carries.
 */
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;
using ZenleDor;

public class ZenleDorTests
{
    [Fact]
    public void WriterLaysIntsOutBigEndianWithAscAndLittleEndianWithoutAndTheReaderReadsThemBack()
    {
        ByteStreamWriter w = new ByteStreamWriter();
        w.writeByte((byte)200);
        w.writeByte((sbyte)-3);
        w.writeInt(0x01020304, true);
        w.writeInt(0x01020304, false);
        w.writeShort(-2, true);
        w.writeShort(0x0102, false);
        w.writeString("ab", 6, false);
        byte[] buffer = w.getBuffer();
        // Worked bytes: -3 as a byte is 253; 0x01020304 gives 1,2,3,4 with true and 4,3,2,1 with
        // false; -2 as a short is 0xFFFE, so 255,254. Only the first 14 bytes are compared, which
        // leaves out the string.
        Assert.Equal(new byte[] { 200, 253, 1, 2, 3, 4, 4, 3, 2, 1, 255, 254, 2, 1 }, buffer[..14]);
        ByteStreamReader r = new ByteStreamReader(buffer);
        Assert.Equal(200, r.readByte());
        // The byte written as -3 reads back as 253, so readByte returns it unsigned.
        Assert.Equal(253, r.readByte());
        Assert.Equal(0x01020304, r.readInt(true));
        Assert.Equal(0x01020304, r.readInt(false));
        Assert.Equal(-2, r.readShort(true));
        Assert.Equal(0x0102, r.readShort(false));
        Assert.Equal("ab", r.readString(6, false));
    }

    [Fact]
    public void HttpClientHandsRepliesToItsDelegateAndKeepsTheCookieOfALoginReplyOnly()
    {
        GameHost.Boot();
        int port = FreePort();
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        List<string> cookies = new List<string>();
        Thread server = new Thread(() =>
        {
            // The server handles exactly three requests, one for each POST, so server.Join can
            // return.
            for (int i = 0; i < 3; i++)
            {
                HttpListenerContext c = listener.GetContext();
                cookies.Add(c.Request.Headers["Cookie"] ?? "");
                string pro = c.Request.QueryString["pro"];
                // Each reply sets SID to its protocol, so the next request's Cookie header shows
                // which earlier reply's cookie the client kept.
                c.Response.AddHeader("Set-Cookie", "SID=" + pro + "; Path=/");
                byte[] body = Encoding.UTF8.GetBytes("reply" + pro);
                c.Response.OutputStream.Write(body, 0, body.Length);
                c.Response.Close();
            }
        });
        server.Start();

        HttpClient client = new HttpClient("http://127.0.0.1:" + port + "/do");
        List<string> replies = new List<string>();
        client.onResponesDelegate = (bytes, protocol, error, dt) => { replies.Add(protocol + ":" + Encoding.UTF8.GetString(bytes)); return true; };
        MonoBehaviour host = new GameObject("host").AddComponent<MonoBehaviour>();
        foreach (byte protocol in new byte[] { 0, 1, 3 })
        {
            host.StartCoroutine(client.POST(new byte[] { 9 }, protocol));
            // Pumps the engine and the client for at most 500 passes of 5 ms each.
            for (int i = 0; i < 500 && replies.Count < cookies.Count + 1; i++)
            {
                Engine.Step();
                client.Update();
                Thread.Sleep(5);
            }
        }
        server.Join();
        listener.Stop();
        Assert.Equal(new[] { "0:reply0", "1:reply1", "3:reply3" }, replies);
        // Protocol 0's SID=0 is not sent on the second request, but protocol 1's SID=1 is sent on
        // the third.
        Assert.Equal(new[] { "", "", "SID=1" }, cookies);
    }

    static int FreePort()
    {
        // Port 0 makes the OS pick a free port, which is read and then released for the listener.
        System.Net.Sockets.TcpListener l = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }
}
