// Stand-in for the game's mobile server (outside code, not in the repository).
// A plain HTTP server on the loopback that answers the client's mobile requests (Mobile_Post) in the layouts that
// Mobile_Response reads: login 1, login reward 10, sign-in 11, lucky wheel 16, level data 31. Each player's state
// (keyed by the ID the client logs in with): signed-in days, the login-reward days, the wheel's spins used today, the
// level records sent to it; kept in memory and, when a file is given, read from it at start and written to it after
// each request.
//
// Requests, ints little-endian: login [2][1][version int][4 x (big-endian short length + UTF-8)], the first string
// being the player's ID; others [3][version int][command byte][payload], identified by the session cookie that the
// login reply sets (or by "?ID=" when it is not empty). Each reply starts with the command byte.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace StandIns
{
    public sealed class MobileServer : IDisposable
    {
        // Today's date for the daily rules; tests may move it.
        public Func<DateTime> Clock = delegate { return DateTime.Now; };
        private int SpinsPerDay = 2;

        // Sign-in reward by the number of days signed this month (1st, 2nd, ...; then round again): below 8000 a
        // token amount, from 8000 one item of that id.
        private static readonly int[] SignRewards = { 10, 10, 20, 10, 10, 20, 8000 };
        // Login reward by day of the run of consecutive logins: (type, count), type 2 tokens, 3 lives.
        private static readonly int[,] LoginRewards = { { 2, 10 }, { 3, 2 }, { 2, 20 }, { 3, 3 }, { 2, 30 }, { 3, 5 }, { 2, 50 } };
        // The wheel's twelve slots, clockwise from slot 1: (id, count), id 2 tokens, 3 lives, 8000+ an item.
        private static readonly int[,] WheelPrizes = { { 2, 10 }, { 3, 1 }, { 8000, 1 }, { 2, 20 }, { 8003, 1 }, { 3, 2 },
            { 2, 5 }, { 8013, 1 }, { 2, 50 }, { 8004, 1 }, { 3, 1 }, { 2, 30 } };

        private sealed class Player
        {
            internal string mId;
            internal int mNumber;
            internal string mSession;
            internal int mMaxLevel = 1;
            internal SortedDictionary<int, int[]> mLevels = new SortedDictionary<int, int[]>(); // id -> {score, stars}
            internal HashSet<DateTime> mSigned = new HashSet<DateTime>();
            internal DateTime mLastLogin = DateTime.MinValue;
            internal int mLoginRun;
            internal DateTime mRewardTaken = DateTime.MinValue;
            internal DateTime mSpinDay = DateTime.MinValue;
            internal int mSpinsUsed;
        }

        private readonly object mLock = new object();
        private readonly Dictionary<string, Player> mPlayers = new Dictionary<string, Player>();
        private readonly Dictionary<string, Player> mSessions = new Dictionary<string, Player>();
        private readonly Random mRandom = new Random(0);
        private TcpListener mListener;
        private string mUrl;
        private string mFile;

        private MobileServer()
        {
        }

        // The address the client posts to, with the port actually bound.
        public string Url
        {
            get { return mUrl; }
        }

        // Listens on the host and port of url (e.g. http://127.0.0.1:8090/td/do; port 0 takes a free one). Only a
        // loopback host is accepted. Throws when the port is taken. file, when given, keeps the players.
        public static MobileServer Start(string url, string file = null)
        {
            Uri uri = new Uri(url);
            IPAddress address = uri.IsLoopback ? (uri.HostNameType == UriHostNameType.Dns ? IPAddress.Loopback : IPAddress.Parse(uri.Host)) : null;
            if (address == null || !IPAddress.IsLoopback(address))
                throw new ArgumentException("the mobile server stand-in listens on the loopback only: " + url);
            MobileServer server = new MobileServer();
            server.mFile = file;
            server.Load();
            server.mListener = new TcpListener(address, uri.Port);
            server.mListener.Start();
            int port = ((IPEndPoint)server.mListener.LocalEndpoint).Port;
            server.mUrl = uri.Scheme + "://" + uri.Host + ":" + port + uri.AbsolutePath;
            Thread thread = new Thread(server.Accept);
            thread.IsBackground = true;
            thread.Start();
            return server;
        }

        public void Dispose()
        {
            try
            {
                mListener.Stop();
            }
            catch (SocketException)
            {
            }
        }

        private void Accept()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = mListener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                Task.Run(delegate { Serve(client); });
            }
        }

        // One request a connection: read it, answer, close.
        private void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    string head = ReadHead(stream);
                    if (head == null)
                        return;
                    string[] lines = head.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                    string[] requestLine = lines[0].Split(' ');
                    string target = requestLine.Length > 1 ? requestLine[1] : "/";
                    int length = 0;
                    string cookie = null;
                    for (int i = 1; i < lines.Length; i++)
                    {
                        int colon = lines[i].IndexOf(':');
                        if (colon <= 0)
                            continue;
                        string name = lines[i].Substring(0, colon).Trim();
                        string value = lines[i].Substring(colon + 1).Trim();
                        if (name.Equals("Content-Length", StringComparison.OrdinalIgnoreCase))
                            length = int.Parse(value);
                        else if (name.Equals("Cookie", StringComparison.OrdinalIgnoreCase))
                            cookie = value;
                    }
                    byte[] body = new byte[length];
                    int read = 0;
                    while (read < length)
                    {
                        int n = stream.Read(body, read, length - read);
                        if (n <= 0)
                            return;
                        read += n;
                    }
                    string setCookie = null;
                    byte[] reply;
                    lock (mLock)
                    {
                        reply = Handle(body, QueryId(target), cookie, ref setCookie);
                        Save();
                    }
                    StringBuilder sb = new StringBuilder();
                    sb.Append(reply != null ? "HTTP/1.1 200 OK\r\n" : "HTTP/1.1 403 Forbidden\r\n");
                    sb.Append("Content-Type: application/octet-stream\r\n");
                    if (setCookie != null)
                        sb.Append("Set-Cookie: ").Append(setCookie).Append("; Path=/\r\n");
                    if (reply == null)
                        reply = new byte[0];
                    sb.Append("Content-Length: ").Append(reply.Length).Append("\r\nConnection: close\r\n\r\n");
                    byte[] headBytes = Encoding.ASCII.GetBytes(sb.ToString());
                    stream.Write(headBytes, 0, headBytes.Length);
                    stream.Write(reply, 0, reply.Length);
                    stream.Flush();
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("mobile server stand-in: " + e.Message);
                }
            }
        }

        private static string ReadHead(NetworkStream stream)
        {
            List<byte> bytes = new List<byte>();
            while (true)
            {
                int b = stream.ReadByte();
                if (b < 0)
                    return null;
                bytes.Add((byte)b);
                int n = bytes.Count;
                if (n >= 4 && bytes[n - 4] == '\r' && bytes[n - 3] == '\n' && bytes[n - 2] == '\r' && bytes[n - 1] == '\n')
                    return Encoding.ASCII.GetString(bytes.ToArray(), 0, n - 4);
            }
        }

        private static string QueryId(string target)
        {
            int q = target.IndexOf('?');
            if (q < 0)
                return "";
            foreach (string pair in target.Substring(q + 1).Split('&'))
            {
                if (pair.StartsWith("ID="))
                    return Uri.UnescapeDataString(pair.Substring(3));
            }
            return "";
        }

        // The reply to one request, or null when the request names no player.
        private byte[] Handle(byte[] body, string queryId, string cookie, ref string setCookie)
        {
            if (body.Length >= 6 && body[0] == 2 && body[1] == 1)
            {
                int at = 6;
                string id = ReadUtf(body, ref at);
                if (id.Length == 0)
                    id = queryId;
                if (id.Length == 0)
                    return null;
                Player login = GetPlayer(id);
                setCookie = "SID=" + login.mSession;
                return Login(login);
            }
            if (body.Length < 6 || body[0] != 3)
                return null;
            Player player = null;
            if (cookie != null)
            {
                foreach (string part in cookie.Split(';'))
                {
                    string p = part.Trim();
                    if (p.StartsWith("SID=") && mSessions.ContainsKey(p.Substring(4)))
                        player = mSessions[p.Substring(4)];
                }
            }
            if (player == null && queryId.Length > 0)
                player = GetPlayer(queryId);
            if (player == null)
                return null;
            byte command = body[5];
            int pos = 6;
            switch (command)
            {
                case 10:
                    return LoginReward(player, ReadInt(body, ref pos));
                case 11:
                    return Signin(player, ReadInt(body, ref pos));
                case 16:
                    return LuckyWheel(player, ReadInt(body, ref pos));
                case 31:
                    return LevelData(player, body, pos);
                default:
                    return new byte[] { command };
            }
        }

        private Player GetPlayer(string id)
        {
            Player player;
            if (!mPlayers.TryGetValue(id, out player))
            {
                player = new Player();
                player.mId = id;
                player.mNumber = mPlayers.Count + 1;
                player.mSession = Guid.NewGuid().ToString("N");
                mPlayers[id] = player;
                mSessions[player.mSession] = player;
            }
            return player;
        }

        private DateTime Today
        {
            get { return Clock().Date; }
        }

        // A login on a new day extends the run of consecutive days, or starts it again after a day missed.
        private void CountLogin(Player player)
        {
            DateTime today = Today;
            if (player.mLastLogin == today)
                return;
            player.mLoginRun = player.mLastLogin == today.AddDays(-1) ? player.mLoginRun + 1 : 1;
            player.mLastLogin = today;
        }

        // Connect id, the highest level reached, 13 prop ints (not kept: 0), two flag bytes, the level records
        // (count, short, count x (id, score, stars)), two flag bytes, the gift records (none).
        private byte[] Login(Player player)
        {
            CountLogin(player);
            Writer w = new Writer(1);
            w.Int(player.mNumber);
            w.Int(player.mMaxLevel);
            for (int i = 0; i < 13; i++)
                w.Int(0);
            w.Byte(0);
            w.Byte(0);
            w.Int(player.mLevels.Count);
            w.Short((short)player.mLevels.Count);
            foreach (KeyValuePair<int, int[]> level in player.mLevels)
            {
                w.Int(level.Key);
                w.Int(level.Value[0]);
                w.Int(level.Value[1]);
            }
            w.Byte(0);
            w.Byte(0);
            w.Int(0);
            w.Short(0);
            return w.ToArray();
        }

        // Type 1 lists the days; type 2 claims today's reward, once a day. Days run in a cycle of LoginRewards.
        private byte[] LoginReward(Player player, int type)
        {
            CountLogin(player);
            int days = LoginRewards.GetLength(0);
            int index = (player.mLoginRun - 1) % days + 1;
            bool taken = player.mRewardTaken == Today;
            Writer w = new Writer(10);
            w.Int(type);
            if (type == 1)
            {
                w.Int(taken ? 1 : 0);
                w.Int(player.mLoginRun);
                w.Int(index);
                w.Int(days);
                for (int i = 0; i < days; i++)
                {
                    w.Int(LoginRewards[i, 0]);
                    w.Int(LoginRewards[i, 1]);
                }
            }
            else if (type == 2 && !taken)
            {
                player.mRewardTaken = Today;
                w.Int(1);
                w.Int(index);
                w.Int(LoginRewards[index - 1, 0]);
                w.Int(LoginRewards[index - 1, 1]);
            }
            else
            {
                w.Int(-1);
            }
            return w.ToArray();
        }

        // Result, kind (1 the month's marks, 2 a sign-in with its award), days in the month, today's day, the mask of
        // signed days (bit d-1 for day d), the days counted so far (today's included once signed); then for kind 1
        // the level records (count, count x (id, score)), for kind 2 the award (tokens, or an item id from 8000) and
        // the item id. A second sign-in the same day is refused (-1).
        private byte[] Signin(Player player, int type)
        {
            DateTime today = Today;
            int mask = 0;
            int signedThisMonth = 0;
            foreach (DateTime day in player.mSigned)
            {
                if (day.Year == today.Year && day.Month == today.Month)
                {
                    mask |= 1 << (day.Day - 1);
                    signedThisMonth++;
                }
            }
            bool signedToday = player.mSigned.Contains(today);
            Writer w = new Writer(11);
            if (type == 2 && !signedToday)
            {
                player.mSigned.Add(today);
                mask |= 1 << (today.Day - 1);
                signedThisMonth++;
                int award = SignRewards[(signedThisMonth - 1) % SignRewards.Length];
                w.Int(1);
                w.Int(2);
                w.Int(DateTime.DaysInMonth(today.Year, today.Month));
                w.Int(today.Day);
                w.Int(mask);
                w.Int(today.Day);
                w.Int(award);
                w.Int(award >= 8000 ? award : 0);
            }
            else if (type == 1)
            {
                w.Int(1);
                w.Int(1);
                w.Int(DateTime.DaysInMonth(today.Year, today.Month));
                w.Int(today.Day);
                w.Int(mask);
                w.Int(signedToday ? today.Day : today.Day - 1);
                w.Int(player.mLevels.Count);
                foreach (KeyValuePair<int, int[]> level in player.mLevels)
                {
                    w.Int(level.Key);
                    w.Int(level.Value[0]);
                }
            }
            else
            {
                for (int i = 0; i < 6; i++)
                    w.Int(i == 0 ? -1 : 0);
            }
            return w.ToArray();
        }

        // Type 1: error 0, spins left today, the twelve slots. Type 2: the slot hit (1-12) and the spins left, or -1
        // with none left; then the token cost (none).
        private byte[] LuckyWheel(Player player, int type)
        {
            if (player.mSpinDay != Today)
            {
                player.mSpinDay = Today;
                player.mSpinsUsed = 0;
            }
            int left = SpinsPerDay - player.mSpinsUsed;
            Writer w = new Writer(16);
            w.Int(type);
            if (type == 1)
            {
                int slots = WheelPrizes.GetLength(0);
                w.Int(0);
                w.Int(left);
                w.Int(slots);
                for (int i = 0; i < slots; i++)
                {
                    w.Int(WheelPrizes[i, 0]);
                    w.Int(WheelPrizes[i, 1]);
                }
            }
            else if (left > 0)
            {
                player.mSpinsUsed++;
                w.Int(mRandom.Next(1, WheelPrizes.GetLength(0) + 1));
                w.Int(left - 1);
                w.Int(0);
            }
            else
            {
                w.Int(-1);
                w.Int(0);
                w.Int(0);
            }
            return w.ToArray();
        }

        // [big-endian short length][count][count x (stars byte, score)] for levels 1..count. Each level keeps its best
        // score and stars; the highest level reached becomes count + 1 if that is further.
        private byte[] LevelData(Player player, byte[] body, int pos)
        {
            pos += 2;
            int count = ReadInt(body, ref pos);
            for (int id = 1; id <= count; id++)
            {
                int stars = body[pos++];
                int score = ReadInt(body, ref pos);
                int[] old;
                if (player.mLevels.TryGetValue(id, out old))
                    player.mLevels[id] = new int[] { Math.Max(old[0], score), Math.Max(old[1], stars) };
                else
                    player.mLevels[id] = new int[] { score, stars };
            }
            player.mMaxLevel = Math.Max(player.mMaxLevel, count + 1);
            Writer w = new Writer(31);
            w.Int(count);
            return w.ToArray();
        }

        // The file: one line a player, TAB between its id, number, session, highest level, last login day, login run,
        // reward day, spin day, spins used, signed days (d,d,...) and levels (id:score:stars,...); days as yyyy-MM-dd.
        private void Load()
        {
            if (mFile == null || !File.Exists(mFile))
                return;
            foreach (string line in File.ReadAllLines(mFile))
            {
                string[] f = line.Split('\t');
                if (f.Length < 11)
                    continue;
                Player player = new Player();
                player.mId = f[0];
                player.mNumber = int.Parse(f[1]);
                player.mSession = f[2];
                player.mMaxLevel = int.Parse(f[3]);
                player.mLastLogin = Day(f[4]);
                player.mLoginRun = int.Parse(f[5]);
                player.mRewardTaken = Day(f[6]);
                player.mSpinDay = Day(f[7]);
                player.mSpinsUsed = int.Parse(f[8]);
                foreach (string day in f[9].Split(',', StringSplitOptions.RemoveEmptyEntries))
                    player.mSigned.Add(Day(day));
                foreach (string level in f[10].Split(',', StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] v = level.Split(':');
                    player.mLevels[int.Parse(v[0])] = new int[] { int.Parse(v[1]), int.Parse(v[2]) };
                }
                mPlayers[player.mId] = player;
                mSessions[player.mSession] = player;
            }
        }

        private void Save()
        {
            if (mFile == null)
                return;
            StringBuilder sb = new StringBuilder();
            foreach (Player player in mPlayers.Values)
            {
                List<string> signed = new List<string>();
                foreach (DateTime day in player.mSigned)
                    signed.Add(Day(day));
                List<string> levels = new List<string>();
                foreach (KeyValuePair<int, int[]> level in player.mLevels)
                    levels.Add(level.Key + ":" + level.Value[0] + ":" + level.Value[1]);
                sb.Append(string.Join("\t", player.mId, player.mNumber, player.mSession, player.mMaxLevel, Day(player.mLastLogin),
                    player.mLoginRun, Day(player.mRewardTaken), Day(player.mSpinDay), player.mSpinsUsed, string.Join(",", signed),
                    string.Join(",", levels))).Append('\n');
            }
            File.WriteAllText(mFile, sb.ToString());
        }

        private static string Day(DateTime day)
        {
            return day.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        private static DateTime Day(string day)
        {
            return DateTime.ParseExact(day, "yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        private static int ReadInt(byte[] data, ref int pos)
        {
            if (pos + 4 > data.Length)
                throw new InvalidDataException("request too short");
            int value = data[pos] | (data[pos + 1] << 8) | (data[pos + 2] << 16) | (data[pos + 3] << 24);
            pos += 4;
            return value;
        }

        private static string ReadUtf(byte[] data, ref int pos)
        {
            if (pos + 2 > data.Length)
                return "";
            int length = (data[pos] << 8) | data[pos + 1];
            pos += 2;
            if (pos + length > data.Length)
                return "";
            string s = Encoding.UTF8.GetString(data, pos, length);
            pos += length;
            return s;
        }

        private sealed class Writer
        {
            private MemoryStream mStream = new MemoryStream();

            internal Writer(byte command)
            {
                mStream.WriteByte(command);
            }

            internal void Byte(byte value)
            {
                mStream.WriteByte(value);
            }

            internal void Short(short value)
            {
                mStream.WriteByte((byte)value);
                mStream.WriteByte((byte)(value >> 8));
            }

            internal void Int(int value)
            {
                for (int i = 0; i < 4; i++)
                    mStream.WriteByte((byte)(value >> (8 * i)));
            }

            internal byte[] ToArray()
            {
                return mStream.ToArray();
            }
        }
    }
}
