// Stand-in for the game server (api mode) and the debug-parameter server (debug mode) on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

public static class Program
{
    private const string AUTH = "BASIC_AUTH_USER:BASIC_AUTH_PASSWORD";

    private static long _masterTime = 1700000000;
    private static string _dir;
    private static Dictionary<string, DateTime> _snapshot;
    private static readonly object _lock = new object();

    private class Request
    {
        public string method;
        public string path;
        public string query = "";
        public Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public byte[] body = new byte[0];
    }

    public static int Main(string[] args)
    {
        bool api = args.Length >= 2 && args[0] == "api";
        bool debug = args.Length >= 3 && args[0] == "debug";
        if (!api && !debug)
        {
            Console.Error.WriteLine("usage: Servers api PORT [MASTER_TIME] | Servers debug PORT DIR");
            return 2;
        }
        int port = int.Parse(args[1]);
        if (api && args.Length >= 3)
        {
            _masterTime = long.Parse(args[2]);
        }
        if (debug)
        {
            _dir = Path.GetFullPath(args[2]);
            _snapshot = Snapshot();
        }
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("listening on 127.0.0.1:" + port);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            Task.Run(() => Serve(client, api));
        }
    }

    private static void Serve(TcpClient client, bool api)
    {
        using (client)
        using (NetworkStream stream = client.GetStream())
        {
            try
            {
                Request req = Read(stream);
                if (req == null)
                {
                    return;
                }
                int code;
                string type;
                byte[] body = new byte[0];
                try
                {
                    body = api ? Api(req, out code, out type) : Debug(req, out code, out type);
                }
                catch (Exception e)
                {
                    code = 400;
                    type = "text/plain";
                    Console.WriteLine("  bad request: " + e.Message);
                }
                Console.WriteLine(req.method + " " + req.path + (req.query != "" ? "?" + req.query : "") + " -> " + code);
                string head = "HTTP/1.1 " + code + " " + (code == 200 ? "OK" : "Error") + "\r\nContent-Type: " + type
                    + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
                stream.Write(Encoding.ASCII.GetBytes(head));
                stream.Write(body);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
    }

    private static Request Read(Stream stream)
    {
        List<byte> line = new List<byte>();
        List<string> lines = new List<string>();
        int b;
        while ((b = stream.ReadByte()) >= 0)
        {
            if (b != '\n')
            {
                line.Add((byte)b);
                continue;
            }
            string text = Encoding.ASCII.GetString(line.ToArray()).TrimEnd('\r');
            line.Clear();
            if (text == "")
            {
                break;
            }
            lines.Add(text);
        }
        if (lines.Count == 0)
        {
            return null;
        }
        string[] parts = lines[0].Split(' ');
        Request req = new Request { method = parts[0] };
        string target = parts[1];
        // Proxy form: "http://host/path" -> "/path".
        if (target.StartsWith("http://"))
        {
            int slash = target.IndexOf('/', 7);
            target = slash < 0 ? "/" : target.Substring(slash);
        }
        int q = target.IndexOf('?');
        req.path = q < 0 ? target : target.Substring(0, q);
        req.query = q < 0 ? "" : target.Substring(q + 1);
        foreach (string h in lines.Skip(1))
        {
            int colon = h.IndexOf(':');
            if (colon > 0)
            {
                req.headers[h.Substring(0, colon).Trim()] = h.Substring(colon + 1).Trim();
            }
        }
        if (req.headers.TryGetValue("Content-Length", out string len))
        {
            req.body = new byte[int.Parse(len)];
            stream.ReadExactly(req.body);
        }
        return req;
    }

    private static byte[] Api(Request req, out int code, out string type)
    {
        type = "application/octet-stream";
        code = 200;
        string auth = "Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes(AUTH));
        req.headers.TryGetValue("Authorization", out string given);
        if (req.method != "POST" || !req.path.StartsWith("/api/") || !req.path.EndsWith(".html"))
        {
            code = 404;
            return new byte[0];
        }
        if (given != auth)
        {
            code = 401;
            return new byte[0];
        }
        string name = req.path.Substring(5, req.path.Length - 10);
        JsonNode received = JsonNode.Parse(Encryptor.DecryptAPIResponse(req.body));
        JsonObject res = new JsonObject
        {
            ["status"] = new JsonObject { ["code"] = 200 },
            ["time"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
            ["api"] = name,
            ["request"] = received?.DeepClone(),
        };
        if (received is JsonObject obj)
        {
            // A test's way to make the server slow: "wait": seconds before answering.
            if (obj["wait"] is JsonValue wait && wait.TryGetValue(out int waitSeconds))
            {
                System.Threading.Thread.Sleep(waitSeconds * 1000);
            }
            if (obj["error"] is JsonValue err && err.TryGetValue(out int errorCode))
            {
                res["status"]["code"] = errorCode;
            }
            if (obj["last"] is JsonValue last && last.TryGetValue(out double lastTime) && lastTime < _masterTime)
            {
                res["master"] = new JsonArray(1, 2, 3);
            }
        }
        if (name == "getMaster")
        {
            res["LAST-MODIFIED"] = _masterTime;
        }
        Console.WriteLine("  " + name + " " + received?.ToJsonString());
        return Encryptor.EncryptAPIRequest(res.ToJsonString());
    }

    private static byte[] Debug(Request req, out int code, out string type)
    {
        code = 200;
        type = "application/json";
        if (req.path == "/api" && req.query == "ping")
        {
            JsonObject res = new JsonObject { ["result"] = "ok" };
            lock (_lock)
            {
                Dictionary<string, DateTime> now = Snapshot();
                if (now.Count != _snapshot.Count || now.Any(kv => !_snapshot.TryGetValue(kv.Key, out DateTime t) || t != kv.Value))
                {
                    res["reload"] = true;
                }
                _snapshot = now;
            }
            return Encoding.UTF8.GetBytes(res.ToJsonString());
        }
        string file = Path.Combine(_dir, Uri.UnescapeDataString(req.path).TrimStart('/'));
        if (req.path.Contains("..") || !File.Exists(file))
        {
            code = 404;
            return new byte[0];
        }
        type = file.EndsWith(".json") ? "application/json" : "text/plain";
        return File.ReadAllBytes(file);
    }

    private static Dictionary<string, DateTime> Snapshot()
    {
        return Directory.GetFiles(_dir, "*", SearchOption.AllDirectories).ToDictionary(f => f, File.GetLastWriteTimeUtc);
    }
}
