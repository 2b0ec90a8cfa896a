// Stand-in for the game's web and asset server: serves www/ files and files written
// through write.php (kept in the data folder), on 127.0.0.1 only.
using System;
using System.IO;
using System.Net;
using System.Text;

class Program
{
    static void Main(string[] args)
    {
        string port = args.Length > 0 ? args[0] : "5080";
        string data = Path.GetFullPath(Environment.GetEnvironmentVariable("GAMESERVER_DATA") ?? "gameserver-data");
        string www = Path.Combine(AppContext.BaseDirectory, "www");
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Console.WriteLine("listening on http://127.0.0.1:" + port);
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            string path = context.Request.Url.AbsolutePath;
            int status = Handle(path, context.Request.Url.Query, data, www, out byte[] body);
            context.Response.StatusCode = status;
            context.Response.Close(body ?? new byte[0], false);
            Console.WriteLine(context.Request.HttpMethod + " " + path + " -> " + status);
        }
    }

    static int Handle(string path, string query, string data, string www, out byte[] body)
    {
        body = null;
        string relative = WebUtility.UrlDecode(path).TrimStart('/');
        if (relative.Contains(".."))
            return 400;
        if (relative == "write.php" || relative.EndsWith("/write.php"))
        {
            string name = null, text = "";
            foreach (string pair in query.TrimStart('?').Split('&'))
            {
                int equals = pair.IndexOf('=');
                if (equals < 0)
                    continue;
                string key = pair.Substring(0, equals);
                string value = WebUtility.UrlDecode(pair.Substring(equals + 1));
                if (key == "s1") name = value;
                if (key == "s2") text = value;
            }
            if (string.IsNullOrEmpty(name) || name.Contains('/') || name.Contains('\\') || name.Contains(".."))
                return 400;
            string folder = Path.Combine(data, Path.GetDirectoryName(relative) ?? "");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, name), text, new UTF8Encoding(false));
            return 200;
        }
        foreach (string root in new[] { data, www })
        {
            string file = Path.Combine(root, relative);
            if (relative.Length > 0 && File.Exists(file))
            {
                body = File.ReadAllBytes(file);
                return 200;
            }
        }
        return 404;
    }
}
