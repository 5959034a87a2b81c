// Stand-in for the game's web server (see DESIGN.md, "The game server stand-in").
// Answers by the `Action` query value on any path; other paths serve files under data/.
// Data .txt files (native ads, moregame) may hold blank and `#` comment lines; they are left out.
// Choices made here: an unknown user (or an unknown rank type, or a userid/score that is not a
// number) gives "0" for check_user, update_user, rank_of_level and rank_of_game; an unknown
// Action or a missing file gives 404. Users live in memory only, guarded by one lock.
using System.Net;
using System.Net.Sockets;
using System.Text;

public class GameServer
{
    class User { public int Id; public string Name, Country = "", Province = "", City = ""; public int Score; }

    readonly string dataFolder;
    readonly object gate = new object();
    readonly List<User> users = new List<User>();
    HttpListener listener;

    public string BaseUrl { get; private set; }

    public GameServer(string dataFolder) { this.dataFolder = Path.GetFullPath(dataFolder); }

    public int Start(int port)
    {
        for (int attempt = 0; ; attempt++)
        {
            int p = port != 0 ? port : FreePort();
            var l = new HttpListener();
            l.Prefixes.Add("http://127.0.0.1:" + p + "/");
            try { l.Start(); }
            catch (HttpListenerException) when (port == 0 && attempt < 5) { l.Close(); continue; }
            listener = l;
            BaseUrl = "http://127.0.0.1:" + p + "/";
            Task.Run(() => Loop(l));
            return p;
        }
    }

    public void Stop()
    {
        var l = listener; listener = null;
        if (l == null) return;
        try { l.Stop(); l.Close(); } catch (ObjectDisposedException) { }
    }

    static int FreePort()
    {
        var t = new TcpListener(IPAddress.Loopback, 0);
        t.Start();
        int p = ((IPEndPoint)t.LocalEndpoint).Port;
        t.Stop();
        return p;
    }

    async Task Loop(HttpListener l)
    {
        while (l.IsListening)
        {
            HttpListenerContext ctx;
            try { ctx = await l.GetContextAsync(); }
            catch (Exception) { return; } // stopped
            _ = Task.Run(() => Handle(ctx));
        }
    }

    void Handle(HttpListenerContext ctx)
    {
        try
        {
            var q = ctx.Request.QueryString;
            string action = q["Action"];
            if (action == null) ServeFile(ctx, ctx.Request.Url.AbsolutePath);
            else
            {
                string answer = Answer(action, q, out string file);
                if (file != null) ServeFile(ctx, file);
                else if (answer == null) Send(ctx, 404, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("not found"));
                else Send(ctx, 200, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(answer));
            }
        }
        catch (Exception e)
        {
            try { Send(ctx, 500, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(e.Message)); } catch { }
        }
    }

    // Returns the text answer, or null for 404; `file` is set when a data file is the answer.
    string Answer(string action, System.Collections.Specialized.NameValueCollection q, out string file)
    {
        file = null;
        switch (action)
        {
            case "get_ad_config":
                string[] parts = (q["table"] ?? "").Split('_');
                if (parts.Length < 2) return null;
                string name = parts[^2] + "_" + parts[^1];
                if (DataPath(name + ".xml") != null) { file = "/" + name + ".xml"; return null; }
                return DataPath(name + ".txt") is string txt ? NativeAnswer(TextLines(txt)) : null;
            case "moregame":
                return DataPath("moregame.txt") is string mg ? string.Join("\n", TextLines(mg)) : null;
        }
        lock (gate)
        {
            if (action == "generate_user")
            {
                var u = new User { Id = users.Count + 1 };
                u.Name = "Player" + u.Id;
                users.Add(u);
                return u.Id.ToString();
            }
            User user = int.TryParse(q["userid"], out int id) ? users.Find(x => x.Id == id) : null;
            switch (action)
            {
                case "check_user":
                    return user != null ? "1" : "0";
                case "update_user":
                    int score = user?.Score ?? 0;
                    if (user == null || (q["score"] != null && !int.TryParse(q["score"], out score))) return "0";
                    user.Country = q["country"] ?? user.Country;
                    user.Province = q["province"] ?? user.Province;
                    user.City = q["city"] ?? user.City;
                    user.Score = score;
                    return "1";
                case "rank_of_level":
                    return user == null ? "0" : (Ranked(users).IndexOf(user) + 1).ToString();
                case "rank_of_game":
                    Func<User, bool> same = (q["type"] ?? "").ToLowerInvariant() switch
                    {
                        "global" => u => true,
                        "country" => u => u.Country == user?.Country,
                        "province" => u => u.Province == user?.Province,
                        "city" => u => u.City == user?.City,
                        _ => null,
                    };
                    if (user == null || same == null) return "0";
                    List<User> list = Ranked(users.Where(same));
                    var sb = new StringBuilder(Row(list.IndexOf(user) + 1, user));
                    for (int i = 0; i < list.Count && i < 10; i++) sb.Append('\n').Append(Row(i + 1, list[i]));
                    return sb.ToString();
            }
        }
        return null;
    }

    static List<User> Ranked(IEnumerable<User> us) => us.OrderByDescending(u => u.Score).ThenBy(u => u.Id).ToList();

    static string Row(int rank, User u) => string.Join("|", rank, u.Name, u.Score, u.Country, u.Province, u.City);

    // Native ads: `imageURL|clickURL` per line; a relative image path gets this server's address.
    string NativeAnswer(IEnumerable<string> text)
    {
        var lines = text.Select(line =>
        {
            int bar = line.IndexOf('|');
            string img = bar < 0 ? line : line.Substring(0, bar);
            if (!Uri.TryCreate(img, UriKind.Absolute, out Uri abs) || (abs.Scheme != "http" && abs.Scheme != "https"))
                img = BaseUrl + img.TrimStart('/');
            return bar < 0 ? img : img + line.Substring(bar);
        });
        return string.Join("\n", lines);
    }

    // The lines of a data .txt file, without blank lines and `#` comment lines.
    static IEnumerable<string> TextLines(string path) =>
        File.ReadAllLines(path, Encoding.UTF8).Select(s => s.Trim()).Where(s => s.Length > 0 && !s.StartsWith('#'));

    // Full path of a file under the data folder, or null (missing, or outside the folder).
    string DataPath(string relative)
    {
        string full = Path.GetFullPath(Path.Combine(dataFolder, relative.TrimStart('/')));
        return full.StartsWith(dataFolder + Path.DirectorySeparatorChar) && File.Exists(full) ? full : null;
    }

    void ServeFile(HttpListenerContext ctx, string urlPath)
    {
        string full = DataPath(Uri.UnescapeDataString(urlPath));
        if (full == null) { Send(ctx, 404, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("not found")); return; }
        string type = Path.GetExtension(full).ToLowerInvariant() switch
        {
            ".png" => "image/png", ".jpg" or ".jpeg" => "image/jpeg",
            ".xml" => "text/xml; charset=utf-8", _ => "text/plain; charset=utf-8",
        };
        Send(ctx, 200, type, File.ReadAllBytes(full));
    }

    static void Send(HttpListenerContext ctx, int status, string type, byte[] body)
    {
        ctx.Response.StatusCode = status;
        ctx.Response.ContentType = type;
        ctx.Response.ContentLength64 = body.Length;
        ctx.Response.OutputStream.Write(body, 0, body.Length);
        ctx.Response.Close();
    }
}
