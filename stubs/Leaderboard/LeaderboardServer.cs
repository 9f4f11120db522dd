// Stand-in of the online leaderboard server that the game talks to, and of the internet: a small HTTP
// server on 127.0.0.1 that keeps what it is sent in memory and answers from it. The game reaches it as an
// HTTP proxy, so the URL keeps the game's host and is matched on its path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Threading.Tasks;

public class LeaderboardServer
{
	class Row { public string udid, name; public int score, level; }

	readonly List<Row> rows = new List<Row>();
	readonly TcpListener listener;

	public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

	/// <summary>Starts listening on 127.0.0.1 (port 0 takes a free one).</summary>
	public LeaderboardServer(int port)
	{
		listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Task.Run(Serve);
	}

	public static void Main(string[] args)
	{
		LeaderboardServer server = new LeaderboardServer(args.Length > 0 ? int.Parse(args[0]) : 0);
		Console.WriteLine("leaderboard on http://127.0.0.1:" + server.Port);
		Task.Delay(-1).Wait();
	}

	async Task Serve()
	{
		while (true)
		{
			TcpClient client = await listener.AcceptTcpClientAsync();
			_ = Task.Run(() => Answer(client));
		}
	}

	void Answer(TcpClient client)
	{
		using (client)
		using (NetworkStream stream = client.GetStream())
		{
			StreamReader reader = new StreamReader(stream, Encoding.ASCII);
			string[] request = (reader.ReadLine() ?? "").Split(' ');
			while (!string.IsNullOrEmpty(reader.ReadLine())) { }
			string target = request.Length > 1 ? request[1] : "/";
			string path = Uri.TryCreate(target, UriKind.Absolute, out Uri uri) ? uri.AbsolutePath : target;
			byte[] body = Encoding.UTF8.GetBytes(Respond(path.TrimStart('/').Split('/').Select(Uri.UnescapeDataString).ToArray()));
			byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/xml; charset=utf-8\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
			stream.Write(head);
			stream.Write(body);
		}
	}

	/// <summary>savedata stores, index answers ranks as XML, anything else (the internet check) answers empty.</summary>
	string Respond(string[] s)
	{
		lock (rows)
		{
			if (s.Length >= 8 && s[0] == "leaderboardudid" && s[1] == "savedata")
			{
				// The Base64 name may hold '/', so it is everything between the udid and the last three segments.
				string name = Encoding.UTF8.GetString(Convert.FromBase64String(string.Join("/", s, 4, s.Length - 7)));
				int score = int.Parse(s[s.Length - 3]), level = int.Parse(s[s.Length - 1]);
				Row row = rows.Find(r => r.udid == s[3]);
				if (row == null) rows.Add(row = new Row { udid = s[3], score = score, level = level });
				else if (score > row.score) { row.score = score; row.level = level; }
				row.name = name;
				return "";
			}
			if (s.Length == 7 && s[0] == "leaderboardudid" && s[1] == "index")
			{
				List<Row> ranked = rows.OrderByDescending(r => r.score).ToList();
				int start = int.Parse(s[5]), count = int.Parse(s[6]), first = start - 1, last = start - 1 + count - 1;
				if (start == -1)
				{
					int own = ranked.FindIndex(r => r.udid == s[3]);
					first = own < 0 ? 0 : own - count;
					last = own < 0 ? -1 : own + count;
				}
				StringBuilder xml = new StringBuilder();
				for (int i = Math.Max(first, 0); i <= Math.Min(last, ranked.Count - 1); i++)
					xml.Append("<id><rank>" + (i + 1) + "</rank><username>" + SecurityElement.Escape(ranked[i].name) + "</username><score>" + ranked[i].score + "</score><level>" + ranked[i].level + "</level></id>");
				return "<root>" + (xml.Length == 0 ? "<result/>" : "<result>" + xml + "</result>") + "</root>";
			}
			return "";
		}
	}
}
