// Stand-in for the game's leaderboard web server: a minimal HTTP/1.1 server on 127.0.0.1 keeping one board in memory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public static class LeaderboardServer
{
    class Entry
    {
        public string Name, Text;
        public int Score, Seconds;
        public DateTime Date;
        public long Order;   // when the score was taken: the earlier one ranks first among equal scores
    }

    static readonly object gate = new object();
    static readonly Dictionary<string, Entry> board = new Dictionary<string, Entry>();
    static long counter;

    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0], CultureInfo.InvariantCulture) : 8080;
        Start(port);
        Console.WriteLine("leaderboard stand-in listening on 127.0.0.1:" + port);
        Thread.Sleep(Timeout.Infinite);
    }

    /// <summary>Listens on 127.0.0.1 and serves in the background; Stop() the listener to end.</summary>
    public static TcpListener Start(int port)
    {
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Task.Run(() => AcceptLoop(listener));
        return listener;
    }

    static async Task AcceptLoop(TcpListener listener)
    {
        while (true)
        {
            TcpClient client;
            try { client = await listener.AcceptTcpClientAsync(); }
            catch (Exception) { return; }   // the listener was stopped
            _ = Task.Run(() => Serve(client));
        }
    }

    static void Serve(TcpClient client)
    {
        using (client)
        {
            try
            {
                client.ReceiveTimeout = 10000;
                var stream = client.GetStream();
                var reader = new StreamReader(stream, Encoding.UTF8);
                var requestLine = reader.ReadLine();
                if (requestLine == null) return;
                string header;
                while (!string.IsNullOrEmpty(header = reader.ReadLine())) { }

                var parts = requestLine.Split(' ');
                string body;
                int status = parts.Length == 3 ? Handle(parts[1], out body) : Fail(out body);
                var bytes = Encoding.UTF8.GetBytes(body);
                var head = "HTTP/1.1 " + status + (status == 200 ? " OK" : " Not Found") + "\r\n"
                    + "Content-Type: text/plain; charset=utf-8\r\n"
                    + "Content-Length: " + bytes.Length + "\r\n"
                    + "Connection: close\r\n\r\n";
                stream.Write(Encoding.ASCII.GetBytes(head));
                stream.Write(bytes);
            }
            catch (IOException) { }
        }
    }

    static int Fail(out string body)
    {
        body = "Not Found";
        return 404;
    }

    /// <summary>target: "/lb/..." or "http://host/lb/...".</summary>
    static int Handle(string target, out string body)
    {
        int scheme = target.IndexOf("://", StringComparison.Ordinal);
        if (scheme >= 0)
        {
            int slash = target.IndexOf('/', scheme + 3);
            target = slash < 0 ? "/" : target.Substring(slash);
        }
        int query = target.IndexOf('?');
        if (query >= 0) target = target.Substring(0, query);
        if (!target.StartsWith("/")) return Fail(out body);
        target = target.Substring(1);
        if (target.EndsWith("/")) target = target.Substring(0, target.Length - 1);

        var s = target.Split('/').Select(Uri.UnescapeDataString).ToArray();
        if (s.Length < 3 || s[0] != "lb") return Fail(out body);

        lock (gate)
        {
            if (s[2] == "pipe" && s.Length == 3)
            {
                var sb = new StringBuilder();
                int index = 0;
                foreach (var e in board.Values.OrderByDescending(e => e.Score).ThenBy(e => e.Order))
                    sb.Append(e.Name + "|" + e.Score + "|" + e.Seconds + "|" + e.Text + "|"
                        + e.Date.ToString("M/d/yyyy h:mm:ss tt", CultureInfo.InvariantCulture) + "|" + index++ + "\n");
                body = sb.ToString();
                return 200;
            }
            if (s[2] == "add" && s.Length >= 5 && s.Length <= 7 && s[3] != "")
            {
                int score, seconds = 0;
                if (!int.TryParse(s[4], NumberStyles.Integer, CultureInfo.InvariantCulture, out score)) return Fail(out body);
                if (s.Length > 5 && !int.TryParse(s[5], NumberStyles.Integer, CultureInfo.InvariantCulture, out seconds)) return Fail(out body);
                Entry entry;
                if (!board.TryGetValue(s[3], out entry) || score > entry.Score)
                    board[s[3]] = new Entry { Name = s[3], Score = score, Seconds = seconds, Text = s.Length > 6 ? s[6] : "", Date = DateTime.Now, Order = ++counter };
                body = "OK";
                return 200;
            }
            if (s[2] == "delete" && s.Length == 4)
            {
                board.Remove(s[3]);
                body = "OK";
                return 200;
            }
        }
        return Fail(out body);
    }
}
