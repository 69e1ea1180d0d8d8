// Stand-in for the game's server, not the real server: players (achievements and game times) are
// kept in memory only and are lost when it stops. It answers the client's JSON requests over
// HttpListener: login, quit, commitGameData, rankList, latestVersion and game.apk.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

class Player
{
    public Dictionary<string, string> Achievements;
    public JToken Games;
}

static class Program
{
    static readonly Dictionary<string, Player> players = new Dictionary<string, Player>();
    static string version = "1.0";
    static string apk;

    static async Task Main(string[] args)
    {
        string address = "127.0.0.1";
        int port = 5080;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--address": address = args[i + 1]; break;
                case "--port": port = int.Parse(args[i + 1], CultureInfo.InvariantCulture); break;
                case "--version": version = args[i + 1]; break;
                case "--apk": apk = args[i + 1]; break;
                default: throw new ArgumentException("unknown argument " + args[i]);
            }
        }
        string prefix = "http://" + address + ":" + port + "/";
        var listener = new HttpListener();
        listener.Prefixes.Add(prefix);
        listener.Start();
        Console.WriteLine("listening on " + prefix);
        while (true)
        {
            HttpListenerContext context = await listener.GetContextAsync();
            _ = Task.Run(() => Handle(context));
        }
    }

    static void Handle(HttpListenerContext context)
    {
        HttpListenerRequest request = context.Request;
        HttpListenerResponse response = context.Response;
        try
        {
            string route = request.HttpMethod + " " + request.Url.AbsolutePath;
            if (route == "GET /game.apk")
            {
                if (apk == null || !File.Exists(apk))
                {
                    response.StatusCode = 404;
                }
                else
                {
                    byte[] bytes = File.ReadAllBytes(apk);
                    response.ContentType = "application/vnd.android.package-archive";
                    response.ContentLength64 = bytes.Length;
                    response.OutputStream.Write(bytes, 0, bytes.Length);
                }
                return;
            }
            JObject body = null;
            if (route == "POST /login" || route == "POST /quit" || route == "POST /commitGameData")
            {
                body = JObject.Parse(new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd());
            }
            JObject answer;
            lock (players)
            {
                answer = Answer(route, body, request.QueryString["id"]);
            }
            if (answer == null)
            {
                response.StatusCode = 404;
                return;
            }
            byte[] json = Encoding.UTF8.GetBytes(answer.ToString(Formatting.None));
            response.ContentType = "application/json; charset=utf-8";
            response.ContentLength64 = json.Length;
            response.OutputStream.Write(json, 0, json.Length);
        }
        catch (Exception e)
        {
            Console.Error.WriteLine(e.Message);
            response.StatusCode = 400;
        }
        finally
        {
            response.Close();
        }
    }

    // Answers one request from the kept players; null means an unknown path.
    static JObject Answer(string route, JObject body, string id)
    {
        switch (route)
        {
            case "POST /login":
                players.TryGetValue((string)body["id"], out Player known);
                return new JObject { ["achievements"] = known?.Achievements == null ? JValue.CreateNull() : JObject.FromObject(known.Achievements) };
            case "POST /quit":
                Find((string)body["id"]).Achievements = body["achievements"].ToObject<Dictionary<string, string>>();
                return new JObject();
            case "POST /commitGameData":
                Find((string)body["id"]).Games = body["games"];
                return new JObject();
            case "GET /rankList":
                var all = players.Values.Where(p => p.Achievements != null).Select(p => p.Achievements).ToList();
                players.TryGetValue(id ?? "", out Player asking);
                Dictionary<string, string> mine = asking?.Achievements;
                List<string> list1 = all.Select(a => Time(a, "childhood", "chtime")).Where(t => t != null).OrderBy(Number).ToList();
                List<string> list2 = all.Select(a => Time(a, "university", "untime")).Where(t => t != null).OrderBy(Number).ToList();
                List<string> listNinja = all.Select(a => Time(a, null, "njmaxtime")).Where(t => Number(t) > 0).OrderByDescending(Number).ToList();
                return new JObject
                {
                    ["list1"] = new JArray(list1),
                    ["list2"] = new JArray(list2),
                    ["listNinjia"] = new JArray(listNinja),
                    ["order1"] = Place(list1, Time(mine, "childhood", "chtime")),
                    ["order2"] = Place(list2, Time(mine, "university", "untime")),
                    ["orderNinjia"] = Place(listNinja, Time(mine, null, "njmaxtime")),
                    ["timeNinjia"] = Time(mine, null, "njmaxtime"),
                };
            case "GET /latestVersion":
                return new JObject { ["version"] = version };
            default:
                return null;
        }
    }

    static Player Find(string id)
    {
        if (!players.TryGetValue(id, out Player player))
        {
            player = new Player();
            players[id] = player;
        }
        return player;
    }

    // The time under timeKey when flag (if any) is "true", else null.
    static string Time(Dictionary<string, string> a, string flag, string timeKey)
    {
        if (a == null || (flag != null && (!a.TryGetValue(flag, out string done) || done != "true")))
        {
            return null;
        }
        return a.TryGetValue(timeKey, out string time) ? time : null;
    }

    // The 1-based place of time on the list, -1 when not on it.
    static int Place(List<string> list, string time)
    {
        int index = time == null ? -1 : list.IndexOf(time);
        return index < 0 ? -1 : index + 1;
    }

    static double Number(string text)
    {
        return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double n) ? n : double.NaN;
    }
}
