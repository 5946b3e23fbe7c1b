// Stand-in for the game's server, which is not rebuilt. A small HTTP program bound to 127.0.0.1:
// it answers every endpoint TheLostServer posts to, keeping its players in memory by UID, and
// serves the placeholder asset bundles under AssetBundle/<platform>/<name>.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Web;

public class GameServer
{
    // The version the game must send to gameData/maxEpisode (GameFlow.gameversion).
    public const string Version = "1.0";
    // Episodes in the game's data; all of them can be opened.
    public const int EpisodeCount = 3;
    public const int StartPoint = 10;
    public const int OpenCost = 4;
    public const int ProgressCost = 2;
    public const int SuspectCost = 2;
    public const int FirstShopReward = 5;
    public const int AdsReward = 2;
    public const int CommentReward = 100;
    public const int TutorialSteps = 3;
    // Points credited for each shop product.
    public static readonly Dictionary<string, int> Products = new Dictionary<string, int>
    {
        { "point_01", 100 }, { "point_02", 550 }, { "point_03", 1200 }, { "point_04", 2600 }
    };

    // The fields of the game's UserData, named as it declares them.
    public class Player
    {
        public string UID;
        public byte episodeopen = 1;
        public byte episodeclear;
        public byte episodeprogress;
        public byte episoderesult = 2;
        public int gamepoint = StartPoint;
        public byte tutorial;
        public byte firstepisodeclear;
        public byte gameComment;
    }

    class Answer
    {
        public int code;
        public string message;
        public object resultData;
    }

    static readonly Dictionary<string, bool> userEndpoints = new Dictionary<string, bool>
    {
        { "tutorial", false }, { "episode/clear/success", true }, { "episode/clear/fail", false },
        { "episode/open", true }, { "store/first", true }, { "episode/progress", true }, { "suspect", false },
        { "episode/open/cost", false }, { "episode/progress/cost", false }, { "suspect/cost", false },
        { "gameData/advertisement", false }, { "gameData/comment", false }, { "withdrawal", false },
        { "googleiap", false }
    };

    static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

    readonly Dictionary<string, Player> players = new Dictionary<string, Player>();
    readonly Dictionary<string, string> signIns = new Dictionary<string, string>();
    HttpListener listener;
    string bundleRoot;

    public string Url { get; private set; }

    public static GameServer Start(int port)
    {
        if (port == 0)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
        }
        GameServer server = new GameServer();
        server.Url = "http://127.0.0.1:" + port + "/";
        server.bundleRoot = Path.Combine(Path.GetDirectoryName(typeof(GameServer).Assembly.Location), "AssetBundle");
        server.listener = new HttpListener();
        server.listener.Prefixes.Add(server.Url);
        server.listener.Start();
        Thread thread = new Thread(server.Run);
        thread.IsBackground = true;
        thread.Start();
        return server;
    }

    public void Stop()
    {
        listener.Close();
    }

    static void Main(string[] args)
    {
        int port = 0;
        int at = Array.IndexOf(args, "--port");
        if (at >= 0 && at + 1 < args.Length)
        {
            port = int.Parse(args[at + 1]);
        }
        GameServer server = Start(port);
        Console.WriteLine(server.Url);
        // Enter stops it; with no console input it runs until killed.
        if (Console.ReadLine() == null)
        {
            Thread.Sleep(Timeout.Infinite);
        }
        server.Stop();
    }

    // Requests are answered one at a time, so the players need no lock.
    void Run()
    {
        while (true)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (Exception)
            {
                return;
            }
            try
            {
                Handle(context);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                context.Response.StatusCode = 500;
            }
            context.Response.Close();
        }
    }

    void Handle(HttpListenerContext context)
    {
        string path = context.Request.Url.AbsolutePath.TrimStart('/');
        string[] parts = path.Split('/');
        if (parts.Length == 3 && parts[0] == "AssetBundle")
        {
            string file = Path.Combine(bundleRoot, parts[1], parts[2]);
            if (File.Exists(file))
            {
                Send(context, File.ReadAllBytes(file), "application/octet-stream");
            }
            else
            {
                context.Response.StatusCode = 404;
            }
            return;
        }

        string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
        Answer answer = Reply(path, HttpUtility.ParseQueryString(body));
        if (answer == null)
        {
            context.Response.StatusCode = 404;
            return;
        }
        Send(context, JsonSerializer.SerializeToUtf8Bytes(answer, options), "application/json");
    }

    static void Send(HttpListenerContext context, byte[] data, string type)
    {
        context.Response.ContentType = type;
        context.Response.ContentLength64 = data.Length;
        context.Response.OutputStream.Write(data, 0, data.Length);
    }

    static Answer Say(int code, string message, object data)
    {
        return new Answer { code = code, message = message, resultData = data };
    }

    // The answer to one endpoint, from the posted fields and the held players; null when unknown.
    Answer Reply(string path, NameValueCollection form)
    {
        switch (path)
        {
            case "login":
            {
                string code = form["code"] ?? string.Empty;
                string uid;
                if (!signIns.TryGetValue(code, out uid) || !players.ContainsKey(uid))
                {
                    uid = Guid.NewGuid().ToString("N");
                    signIns[code] = uid;
                    players[uid] = new Player { UID = uid };
                }
                return Say(0, "login", players[uid]);
            }
            case "logineditor":
            {
                string uid = form["UID"] ?? string.Empty;
                if (!players.ContainsKey(uid))
                {
                    players[uid] = new Player { UID = uid };
                }
                return Say(0, "login", players[uid]);
            }
            case "gameData/maxEpisode":
                if (form["ver"] == Version)
                {
                    return Say(0, "max episode", EpisodeCount);
                }
                return Say(1, "update to version " + Version, 0);
        }

        // The endpoints that take a UID; true where the game reads a UserData back.
        bool answersPlayer;
        if (!userEndpoints.TryGetValue(path, out answersPlayer))
        {
            return null;
        }
        Player p;
        if (!players.TryGetValue(form["UID"] ?? string.Empty, out p))
        {
            return Say(9, "unknown player", answersPlayer ? null : (object)0);
        }
        int ep;
        bool hasEpisode = int.TryParse(form["episode"], out ep) && ep >= 0 && ep < EpisodeCount;

        switch (path)
        {
            case "tutorial":
                if (p.tutorial < TutorialSteps)
                {
                    p.tutorial++;
                }
                return Say(0, "tutorial", p.tutorial);

            case "episode/clear/success":
            {
                // As LocalData.EpisodePointOut(true), for the episode in progress; a replay of a
                // cleared episode moves nothing back.
                int n = p.episodeprogress;
                if (n >= p.episodeclear)
                {
                    if (n + 1 < EpisodeCount)
                    {
                        p.episodeopen = (byte)Math.Max(p.episodeopen, n + 2);
                        p.episodeclear = (byte)(n + 1);
                        p.episodeprogress = (byte)(n + 1);
                        p.episoderesult = 2;
                    }
                    else
                    {
                        p.episodeopen = EpisodeCount;
                        p.episodeclear = EpisodeCount;
                        p.episoderesult = 1;
                    }
                }
                return Say(0, "clear", p);
            }
            case "episode/clear/fail":
                // As LocalData: a loss changes no progress.
                return Say(0, "fail", p.episoderesult);

            case "episode/open":
                if (p.gamepoint < OpenCost)
                {
                    return Say(2, "not enough points", p);
                }
                if (p.episodeopen >= EpisodeCount)
                {
                    return Say(3, "all episodes open", p);
                }
                p.gamepoint -= OpenCost;
                p.episodeopen++;
                p.episoderesult = 2;
                return Say(0, "open", p);

            case "episode/open/cost":
                if (!hasEpisode)
                {
                    return Say(9, "unknown episode", 0);
                }
                return Say(0, "open cost", ep < p.episodeopen ? 0 : OpenCost);

            case "episode/progress/cost":
                if (!hasEpisode)
                {
                    return Say(9, "unknown episode", 0);
                }
                if (!Reachable(p, ep))
                {
                    return Say(1, "complete the previous first", 0);
                }
                if (ep < p.episodeclear)
                {
                    return Say(2, "completed", 0);
                }
                return Say(0, "progress cost", ProgressPrice(p, ep));

            case "episode/progress":
            {
                if (!hasEpisode)
                {
                    return Say(9, "unknown episode", p);
                }
                if (!Reachable(p, ep))
                {
                    return Say(1, "complete the previous first", p);
                }
                int price = ProgressPrice(p, ep);
                if (p.gamepoint < price)
                {
                    return Say(2, "not enough points", p);
                }
                p.gamepoint -= price;
                p.episodeprogress = (byte)ep;
                return Say(0, "progress", p);
            }
            case "suspect":
            {
                // The game tells the player that the first case is free (msgEp1Free).
                int cost = p.episodeprogress == 0 ? 0 : SuspectCost;
                if (p.gamepoint < cost)
                {
                    return Say(1, "not enough points", p.gamepoint);
                }
                p.gamepoint -= cost;
                return Say(0, "suspect", p.gamepoint);
            }

            case "suspect/cost":
                return Say(0, "suspect cost", SuspectCost);

            case "store/first":
                if (p.firstepisodeclear != 0)
                {
                    return Say(1, "already given", p);
                }
                p.firstepisodeclear = 1;
                p.gamepoint += FirstShopReward;
                return Say(0, "first shop", p);

            case "gameData/advertisement":
                p.gamepoint += AdsReward;
                return Say(0, "advertisement", p.gamepoint);

            case "gameData/comment":
                if (p.gameComment != 0)
                {
                    return Say(1, "already rated", p.gamepoint);
                }
                p.gameComment = 1;
                p.gamepoint += CommentReward;
                return Say(0, "comment", p.gamepoint);

            case "withdrawal":
                players.Remove(p.UID);
                return Say(0, "withdrawal", 0);

            case "googleiap":
            {
                // The receipt is JSON naming the product bought.
                string receipt = form["receipt"];
                if (string.IsNullOrEmpty(receipt))
                {
                    return Say(99, "no receipt", p.gamepoint);
                }
                string product = null;
                try
                {
                    product = FindProduct(JsonDocument.Parse(receipt).RootElement);
                }
                catch (JsonException)
                {
                }
                if (product == null)
                {
                    return Say(1, "receipt not readable", p.gamepoint);
                }
                p.gamepoint += Products[product];
                return Say(0, product, p.gamepoint);
            }
        }
        return null;
    }

    // An episode can be played when it is open, or when the one before it is cleared.
    static bool Reachable(Player p, int ep)
    {
        return ep < p.episodeopen || ep <= p.episodeclear;
    }

    // A cleared episode and the one in progress cost nothing to move to.
    static int ProgressPrice(Player p, int ep)
    {
        return ep < p.episodeclear || ep == p.episodeprogress ? 0 : ProgressCost;
    }

    // The first string in the receipt that names a product, looking into nested objects, arrays
    // and strings that hold JSON themselves (as a store's payload does).
    static string FindProduct(JsonElement element)
    {
        switch (element.ValueKind)
        {
            case JsonValueKind.Object:
                foreach (JsonProperty property in element.EnumerateObject())
                {
                    string found = FindProduct(property.Value);
                    if (found != null)
                    {
                        return found;
                    }
                }
                break;
            case JsonValueKind.Array:
                foreach (JsonElement item in element.EnumerateArray())
                {
                    string found = FindProduct(item);
                    if (found != null)
                    {
                        return found;
                    }
                }
                break;
            case JsonValueKind.String:
                string text = element.GetString();
                if (Products.ContainsKey(text))
                {
                    return text;
                }
                if (text.TrimStart().StartsWith("{"))
                {
                    try
                    {
                        return FindProduct(JsonDocument.Parse(text).RootElement);
                    }
                    catch (JsonException)
                    {
                    }
                }
                break;
        }
        return null;
    }
}
