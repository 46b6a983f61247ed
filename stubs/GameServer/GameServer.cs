// Stand-in for the game's server, on 127.0.0.1. The game reaches it as a proxy (the setting
// GAME_SERVER_PROXY), so each request names the full URL of the real server. The session
// handshake is done for real: the hash-key request gets a fresh 24-character key encrypted with
// the client's RSA public key, the auth request is Triple-DES encrypted with that key and is
// answered "success" for a device listed in devices.txt ("*" lists every device) or "no_data".
// Every other API page needs an authenticated session (else error_code "1") and is answered
// from its data file <data>/<...path>.json: the file whose path is the longest tail of the URL's
// path. A file holds the reply's fields, or a list of replies given in turn (the last one
// repeats); <page>@<field>=<value>.json (or .html) is chosen first when the request has that field. A reply
// with "error_code" is given as it is: "2" maintenance, "3" an error showing "error_message",
// "4" back to the title, "5" another user (HttpConnection's header); a page with no file gets 404,
// which the game takes as a failed connection.
// Other files are served as they are: asset bundles, and web pages <page>.html (any session).
// A web page answers the game by Unity.call('message') in its body (see WebViewObject); a message
// {"scene":"SceneX","arg":...} opens SceneX over the web view with arg as its argument.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Web;

public class GameServer
{
	private class Session
	{
		public string hashKey;
		public bool authenticated;
	}

	private readonly string[] dataDirs;
	private readonly Dictionary<string, Session> sessions = new Dictionary<string, Session>();
	private readonly Dictionary<string, int> turns = new Dictionary<string, int>();
	private TcpListener listener;

	public Action<string> log = Console.WriteLine;
	public int port { get; private set; }
	public string proxy { get { return "http://127.0.0.1:" + port; } }

	// The data folders, searched in order: a run's or test's own data first, then the defaults.
	public GameServer(params string[] dataDirs)
	{
		this.dataDirs = dataDirs;
	}

	public static string defaultDataDir()
	{
		for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent) {
			string dir = Path.Combine(d.FullName, "stubs", "GameServer", "data");
			if (Directory.Exists(dir)) return dir;
		}
		return Path.Combine(AppContext.BaseDirectory, "data");
	}

	public static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
		List<string> dirs = new List<string>();
		for (int i = 1; i < args.Length; i++) dirs.Add(args[i]);
		dirs.Add(defaultDataDir());
		GameServer server = new GameServer(dirs.ToArray());
		server.start(port);
		Console.WriteLine("game server stand-in on " + server.proxy);
		Thread.Sleep(Timeout.Infinite);
	}

	public void start(int port = 0)
	{
		listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		this.port = ((IPEndPoint)listener.LocalEndpoint).Port;
		Thread thread = new Thread(accept);
		thread.IsBackground = true;
		thread.Start();
	}

	public void stop()
	{
		listener.Stop();
	}

	private void accept()
	{
		while (true) {
			TcpClient client;
			try {
				client = listener.AcceptTcpClient();
			} catch (Exception) {
				return;
			}
			ThreadPool.QueueUserWorkItem(_ => serve(client));
		}
	}

	private void serve(TcpClient client)
	{
		using (client)
		using (NetworkStream stream = client.GetStream()) {
			try {
				string[] request = readLine(stream).Split(' ');
				Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
				string line;
				while ((line = readLine(stream)).Length > 0) {
					int colon = line.IndexOf(':');
					if (colon > 0) headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
				}
				string length;
				byte[] body = new byte[headers.TryGetValue("Content-Length", out length) ? int.Parse(length) : 0];
				for (int read = 0; read < body.Length;) read += stream.Read(body, read, body.Length - read);

				Uri url = request[1].StartsWith("/") ? new Uri("http://" + headers["Host"] + request[1]) : new Uri(request[1]);
				NameValueCollection form = HttpUtility.ParseQueryString(url.Query);
				form.Add(HttpUtility.ParseQueryString(Encoding.UTF8.GetString(body)));
				string cookie;
				string sid = headers.TryGetValue("Cookie", out cookie) ? cookieValue(cookie, "sid") : null;
				Reply reply = answer(url.AbsolutePath.Trim('/'), form, ref sid);
				log("[server] " + request[0] + " " + url + " -> " + reply.status + " " + reply.note);
				write(stream, reply, sid);
			} catch (Exception e) {
				log("[server] " + e.Message);
			}
		}
	}

	private class Reply
	{
		public int status = 200;
		public string type = "application/json; charset=utf-8";
		public byte[] body;
		public string note = string.Empty;
	}

	private static string readLine(Stream stream)
	{
		StringBuilder b = new StringBuilder();
		int c;
		while ((c = stream.ReadByte()) >= 0 && c != '\n') {
			if (c != '\r') b.Append((char)c);
		}
		return b.ToString();
	}

	private static string cookieValue(string cookie, string name)
	{
		foreach (string part in cookie.Split(';')) {
			string[] kv = part.Trim().Split('=', 2);
			if (kv.Length == 2 && kv[0] == name) return kv[1];
		}
		return null;
	}

	private static void write(Stream stream, Reply reply, string sid)
	{
		StringBuilder head = new StringBuilder();
		head.Append("HTTP/1.1 ").Append(reply.status).Append(reply.status == 200 ? " OK" : " Not Found").Append("\r\n");
		head.Append("Content-Type: ").Append(reply.type).Append("\r\n");
		head.Append("Content-Length: ").Append(reply.body.Length).Append("\r\n");
		if (sid != null) head.Append("Set-Cookie: sid=").Append(sid).Append("; Path=/\r\n");
		head.Append("Connection: close\r\n\r\n");
		byte[] h = Encoding.ASCII.GetBytes(head.ToString());
		stream.Write(h, 0, h.Length);
		stream.Write(reply.body, 0, reply.body.Length);
	}

	private static Reply json(string text, string note)
	{
		Reply r = new Reply();
		r.body = Encoding.UTF8.GetBytes(text);
		r.note = note;
		return r;
	}

	private Reply answer(string path, NameValueCollection form, ref string sid)
	{
		if (path.EndsWith("session/createhashkey")) return createHashKey(form["public_key"], out sid);
		if (path.EndsWith("session/auth")) return auth(form["auth"], sid);

		string file = find(path, form);
		if (file == null) {
			Reply missing = json("{\"error_code\":\"3\",\"error_message\":\"no page " + path + "\"}", "no data file");
			missing.status = 404;
			return missing;
		}
		if (!file.EndsWith(".json")) {
			Reply raw = new Reply();
			raw.body = File.ReadAllBytes(file);
			raw.type = file.EndsWith(".html") ? "text/html; charset=utf-8" : "application/octet-stream";
			raw.note = file;
			return raw;
		}
		Session s;
		lock (sessions) {
			if (sid == null || !sessions.TryGetValue(sid, out s) || !s.authenticated) return json("{\"error_code\":\"1\"}", "session error");
		}
		return json(replyFrom(file), file);
	}

	// The longest tail of the path that names a data file, a file for one of the request's
	// fields first.
	private string find(string path, NameValueCollection form)
	{
		string[] parts = path.Split('/');
		for (int start = 0; start < parts.Length; start++) {
			string tail = string.Join("/", parts, start, parts.Length - start);
			foreach (string dir in dataDirs) {
				foreach (string key in form.AllKeys) {
					if (key == null) continue;
					string variant = Path.Combine(dir, tail + "@" + key + "=" + form[key]);
					if (File.Exists(variant + ".json")) return variant + ".json";
					if (File.Exists(variant + ".html")) return variant + ".html";
				}
				string file = Path.Combine(dir, tail + ".json");
				if (File.Exists(file)) return file;
				file = Path.Combine(dir, tail + ".html");
				if (File.Exists(file)) return file;
				file = Path.Combine(dir, tail);
				if (File.Exists(file)) return file;
			}
		}
		return null;
	}

	private string replyFrom(string file)
	{
		using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file))) {
			JsonElement reply = doc.RootElement;
			if (reply.ValueKind == JsonValueKind.Array) {
				int turn;
				lock (turns) {
					turns.TryGetValue(file, out turn);
					turns[file] = turn + 1;
				}
				reply = reply[Math.Min(turn, reply.GetArrayLength() - 1)];
			}
			if (reply.TryGetProperty("error_code", out _)) return reply.GetRawText();
			string fields = reply.GetRawText().Trim().TrimStart('{').Trim();
			return "{\"error_code\":\"0\"" + (fields == "}" ? "}" : "," + fields);
		}
	}

	private Reply createHashKey(string publicKey, out string sid)
	{
		Session s = new Session();
		s.hashKey = RandomNumberGenerator.GetString("ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789", 24);
		sid = Convert.ToHexString(RandomNumberGenerator.GetBytes(16));
		lock (sessions) sessions[sid] = s;
		using (RSA rsa = RSA.Create()) {
			rsa.FromXmlString(Encoding.UTF8.GetString(Convert.FromBase64String(publicKey)));
			string key = Convert.ToBase64String(rsa.Encrypt(Encoding.UTF8.GetBytes(s.hashKey), RSAEncryptionPadding.Pkcs1));
			return json("{\"error_code\":\"0\",\"hash_key\":" + JsonSerializer.Serialize(key) + "}", "new session");
		}
	}

	private Reply auth(string data, string sid)
	{
		Session s;
		lock (sessions) {
			if (sid == null || !sessions.TryGetValue(sid, out s)) return json("{\"error_code\":\"1\"}", "session error");
		}
		string device;
		using (TripleDES des = TripleDES.Create()) {
			des.Key = Encoding.UTF8.GetBytes(s.hashKey);
			des.Mode = CipherMode.ECB;
			des.Padding = PaddingMode.PKCS7;
			byte[] cipher = Convert.FromBase64String(data);
			string plain = Encoding.UTF8.GetString(des.CreateDecryptor().TransformFinalBlock(cipher, 0, cipher.Length));
			using (JsonDocument doc = JsonDocument.Parse(plain)) device = doc.RootElement.GetProperty("device_id").GetString();
		}
		bool known = false;
		foreach (string dir in dataDirs) {
			string list = Path.Combine(dir, "devices.txt");
			if (!File.Exists(list)) continue;
			foreach (string line in File.ReadAllLines(list)) {
				if (line.Trim() == "*" || line.Trim() == device) known = true;
			}
			break;
		}
		s.authenticated = known;
		return json("{\"error_code\":\"0\",\"result\":\"" + (known ? "success" : "no_data") + "\"}", "device " + device);
	}
}
