// Stand-in for the game's server: an HttpListener on 127.0.0.1 that answers the paths the game
// asks for under Property.ApiUrl: the interstitial check (status from a setting,
// GAME_SERVER_INTCHK, or Status; none when null), the fortune, header, pick-up and privacy
// pages (plain HTML), the recommended apps with their PNG icons, and the ranking boards (scores
// it is sent, sorted).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

public sealed class GameServer : IDisposable
{
	readonly HttpListener m_listener = new HttpListener();
	readonly Dictionary<int, List<KeyValuePair<string, int>>> m_boards = new Dictionary<int, List<KeyValuePair<string, int>>>();
	public string Status = Environment.GetEnvironmentVariable("GAME_SERVER_INTCHK") ?? "DAY";
	public readonly List<string> Requests = new List<string>();

	public string Url { get; private set; }

	public GameServer()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		Url = "http://127.0.0.1:" + port + "/";
		m_listener.Prefixes.Add(Url);
		m_listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	/// <summary>Scores a board holds, best first.</summary>
	public List<KeyValuePair<string, int>> Board(int board)
	{
		lock (m_boards)
		{
			List<KeyValuePair<string, int>> rows;
			if (!m_boards.TryGetValue(board, out rows)) { rows = new List<KeyValuePair<string, int>>(); m_boards[board] = rows; }
			return rows.OrderByDescending(r => r.Value).ToList();
		}
	}

	public void AddScore(int board, string name, int score)
	{
		Board(board);
		lock (m_boards) m_boards[board].Add(new KeyValuePair<string, int>(name, score));
	}

	void Serve()
	{
		while (m_listener.IsListening)
		{
			HttpListenerContext c;
			try { c = m_listener.GetContext(); }
			catch (Exception) { return; }
			try { Answer(c); }
			catch (Exception e) { c.Response.StatusCode = 500; Write(c, "text/plain", Encoding.UTF8.GetBytes(e.Message)); }
		}
	}

	static void Write(HttpListenerContext c, string type, byte[] body)
	{
		c.Response.ContentType = type;
		c.Response.ContentLength64 = body.Length;
		c.Response.OutputStream.Write(body, 0, body.Length);
		c.Response.Close();
	}

	static void Json(HttpListenerContext c, object body) { Write(c, "application/json", JsonSerializer.SerializeToUtf8Bytes(body)); }
	static void Html(HttpListenerContext c, string title) { Write(c, "text/html", Encoding.UTF8.GetBytes("<html><body><h1>" + title + "</h1></body></html>")); }

	void Answer(HttpListenerContext c)
	{
		string path = c.Request.Url.AbsolutePath.Trim('/');
		lock (Requests) Requests.Add(c.Request.HttpMethod + " " + c.Request.Url.PathAndQuery);
		int board;
		int.TryParse(c.Request.QueryString["board"], out board);
		switch (path)
		{
		case "ads/intchk": Json(c, Status == null ? (object)new { } : new { status = Status }); return;
		case "ads/fortune": Html(c, "Fortune"); return;
		case "ads/header": Html(c, "News"); return;
		case "ads/pickuplist": Html(c, "Pick-up apps"); return;
		case "privacy": Html(c, "Privacy policy"); return;
		case "ads/recommendations":
			Json(c, new { ads = Enumerable.Range(1, 4).Select(i => new { url = Url + "apps/" + i, title = "App " + i, icon = Url + "ads/icon/" + i + ".png" }).ToArray() });
			return;
		case "ranking/list":
			Json(c, new { ranking = Board(board).Take(100).Select(r => new { name = r.Key, score = r.Value }).ToArray() });
			return;
		case "ranking/send":
			string form = new StreamReader(c.Request.InputStream).ReadToEnd();
			Dictionary<string, string> fields = form.Split('&').Select(p => p.Split(new[] { '=' }, 2))
				.Where(p => p.Length == 2).ToDictionary(p => WebUtility.UrlDecode(p[0]), p => WebUtility.UrlDecode(p[1]));
			AddScore(board, fields["name"], int.Parse(fields["score"]));
			Json(c, new { status = "OK" });
			return;
		}
		if (path.StartsWith("ads/icon/")) { Write(c, "image/png", Png(57, 57)); return; }
		c.Response.StatusCode = 404;
		Write(c, "text/plain", Encoding.UTF8.GetBytes("not found"));
	}

	// The PNG signature and an IHDR chunk: enough for a size to be read.
	static byte[] Png(int w, int h)
	{
		byte[] b = { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R', 0, 0, 0, 0, 0, 0, 0, 0, 8, 6, 0, 0, 0, 0, 0, 0, 0 };
		b[16] = (byte)(w >> 24); b[17] = (byte)(w >> 16); b[18] = (byte)(w >> 8); b[19] = (byte)w;
		b[20] = (byte)(h >> 24); b[21] = (byte)(h >> 16); b[22] = (byte)(h >> 8); b[23] = (byte)h;
		return b;
	}

	public void Dispose() { m_listener.Stop(); m_listener.Close(); }
}
