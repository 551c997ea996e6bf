// Stand-in for the game's own HTTP servers (account, gift, ranking, version/notice and event-banner hosts), on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class GameServer
{
	public class Gift
	{
		public int Id, Amount, IconPage, Kind;    // Kind 1 grape, 2 gold, 3 tail, 4 spin
		public string Sender, Content;
		public DateTime Date;
	}

	public class Player
	{
		public string ClientID, NickName = "", Email = "";
		public int Icon = 5, Grapes, Gold, Tails = 5, Spins = 3, BestRecord, BestRank;
		public List<string> Friends = new List<string>();   // ClientIDs
		public List<Gift> Gifts = new List<Gift>();
		public List<int> Buys = new List<int>();
	}

	public string DataDir;
	public int Port;
	public int RankIndex = 1;   // ranking season; the client resets its BestRecord when it changes
	public TextWriter Log;
	public Dictionary<string, Player> Players = new Dictionary<string, Player>();
	int lastGiftId;
	TcpListener listener;

	public GameServer(string dataDir, int port = 0)
	{
		DataDir = dataDir ?? DefaultDataDir();
		Port = port;
	}

	public static string DefaultDataDir()
	{
		for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
		{
			if (File.Exists(Path.Combine(d.FullName, "GameServer.csproj"))) return Path.Combine(d.FullName, "data");
			if (File.Exists(Path.Combine(d.FullName, "stubs", "GameServer", "GameServer.csproj"))) return Path.Combine(d.FullName, "stubs", "GameServer", "data");
		}
		return "data";
	}

	public void Start()
	{
		listener = new TcpListener(IPAddress.Loopback, Port);
		listener.Start();
		Port = ((IPEndPoint)listener.LocalEndpoint).Port;
		TcpListener l = listener;
		new Thread(() =>
		{
			try
			{
				while (true)
				{
					TcpClient c = l.AcceptTcpClient();
					ThreadPool.QueueUserWorkItem(_ => Serve(c));
				}
			}
			catch (SocketException) { }
			catch (ObjectDisposedException) { }
		}) { IsBackground = true }.Start();
	}

	public void Stop()
	{
		if (listener != null) listener.Stop();
		listener = null;
	}

	void Serve(TcpClient c)
	{
		using (c)
		{
			try
			{
				NetworkStream s = c.GetStream();
				s.ReadTimeout = 10000;
				string head = ReadHead(s);
				if (head == null) return;
				string[] lines = head.Split("\r\n");
				string[] req = lines[0].Split(' ');
				if (req.Length < 3) return;
				// absolute-form (sent to a proxy) or origin-form; only the path counts
				string target = req[1];
				int scheme = target.IndexOf("://");
				if (scheme >= 0)
				{
					int slash = target.IndexOf('/', scheme + 3);
					target = slash < 0 ? "/" : target.Substring(slash);
				}
				Dictionary<string, string> form = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
				int q = target.IndexOf('?');
				string path = q < 0 ? target : target.Substring(0, q);
				if (q >= 0) ParseForm(target.Substring(q + 1), form);
				int length = 0;
				foreach (string h in lines.Skip(1))
					if (h.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(h.Substring(15).Trim());
				byte[] body = new byte[length];
				for (int got = 0, n; got < length; got += n)
					if ((n = s.Read(body, got, length - got)) == 0) return;
				ParseForm(Encoding.UTF8.GetString(body), form);

				int status;
				string type;
				byte[] reply = Route(Uri.UnescapeDataString(path), form, out status, out type);
				if (Log != null) lock (Log) Log.WriteLine(req[0] + " " + path + " " + string.Join("&", form.Select(kv => kv.Key + "=" + kv.Value)) + " -> " + status + (type.StartsWith("text") ? " " + Encoding.UTF8.GetString(reply) : ""));
				byte[] header = Encoding.ASCII.GetBytes("HTTP/1.1 " + (status == 200 ? "200 OK" : "404 Not Found") + "\r\nContent-Type: " + type
					+ "\r\nContent-Length: " + reply.Length + "\r\nConnection: close\r\n\r\n");
				s.Write(header, 0, header.Length);
				s.Write(reply, 0, reply.Length);
			}
			catch (Exception e)     // an exception on a pool thread would end the whole process
			{
				if (Log != null) lock (Log) Log.WriteLine("error: " + e.Message);
			}
		}
	}

	static string ReadHead(Stream s)
	{
		MemoryStream m = new MemoryStream();
		int b;
		while ((b = s.ReadByte()) >= 0)
		{
			m.WriteByte((byte)b);
			byte[] a = m.GetBuffer();
			int n = (int)m.Length;
			if (n >= 4 && a[n - 4] == '\r' && a[n - 3] == '\n' && a[n - 2] == '\r' && a[n - 1] == '\n')
				return Encoding.UTF8.GetString(a, 0, n - 4);
		}
		return null;
	}

	static void ParseForm(string s, Dictionary<string, string> form)
	{
		foreach (string pair in s.Split('&', StringSplitOptions.RemoveEmptyEntries))
		{
			int eq = pair.IndexOf('=');
			string k = eq < 0 ? pair : pair.Substring(0, eq), v = eq < 0 ? "" : pair.Substring(eq + 1);
			form[Uri.UnescapeDataString(k.Replace('+', ' '))] = Uri.UnescapeDataString(v.Replace('+', ' '));
		}
	}

	byte[] Route(string path, Dictionary<string, string> form, out int status, out string type)
	{
		status = 200;
		type = "text/plain; charset=utf-8";
		int slash = path.LastIndexOf('/');
		string name = path.Substring(slash + 1);
		if (path.StartsWith("/Client/", StringComparison.OrdinalIgnoreCase))
		{
			string answer;
			lock (Players) answer = Answer(name.ToLowerInvariant(), form);
			if (answer != null) return Encoding.UTF8.GetBytes(answer);
		}
		else if (slash == 0 && name.Length > 0 && name[0] != '.' && File.Exists(Path.Combine(DataDir, name)))
		{
			if (name.EndsWith(".png", StringComparison.OrdinalIgnoreCase)) type = "image/png";
			return File.ReadAllBytes(Path.Combine(DataDir, name));
		}
		status = 404;
		return Encoding.UTF8.GetBytes("404 Not Found: " + path);
	}

	static int Int(Dictionary<string, string> form, string key)
	{
		string v;
		int n;
		return form.TryGetValue(key, out v) && int.TryParse(v, out n) ? n : 0;
	}

	static string Text(Dictionary<string, string> form, string key)
	{
		string v;
		return form.TryGetValue(key, out v) ? v : "";
	}

	Player ByNick(string nick)
	{
		return nick.Length == 0 ? null : Players.Values.FirstOrDefault(p => p.NickName == nick);
	}

	List<Player> Ranked(IEnumerable<Player> players)
	{
		return players.Where(p => p.NickName.Length > 0).OrderByDescending(p => p.BestRecord).ToList();
	}

	static string Lines(IEnumerable<Player> players)
	{
		return string.Join("$", players.Select(p => p.Icon + "," + p.NickName + "," + p.BestRecord));
	}

	static void AddKind(Player p, int kind, int n)
	{
		switch (kind)
		{
		case 1: p.Grapes += n; break;
		case 2: p.Gold += n; break;
		case 3: p.Tails += n; break;
		case 4: p.Spins += n; break;
		}
	}

	// Replies are '|'-separated; "0" in field 0 is failure. Null: no such page.
	string Answer(string page, Dictionary<string, string> form)
	{
		string id = form.ContainsKey("ClientID") ? Text(form, "ClientID") : Text(form, "DeviceID");
		Player me;
		Players.TryGetValue(id, out me);
		switch (page)
		{
		case "myinfo.aspx":
			return me == null ? "0" : "1|" + me.NickName + "|" + me.Email + "|" + me.Icon + "|" + me.Grapes + "|" + me.Gold;

		case "changeid.aspx":
		{
			string nick = Text(form, "NickName"), email = Text(form, "Email"), support = Text(form, "support").Trim();
			if (email.IndexOf('@') < 0) return "0|2";
			if (nick.Any(ch => !char.IsLetterOrDigit(ch))) return "0|7";
			if (nick.Length < 3 || nick.Length > 8) return "0|1";
			Player other = ByNick(nick);
			if (other != null && other != me) return "0|5";
			if (support.Length > 0 && ByNick(support) == null) return "0|12";
			if (me == null) Players[id] = me = new Player { ClientID = id };
			me.NickName = nick;
			me.Email = email;
			return "1";
		}

		case "changeicon.aspx":
			if (me == null) return "0";
			me.Icon = Int(form, "ChangeIcon");
			return "1";

		case "gift.aspx":   // giftId,sender,content,date,amount,iconPage,kind
			return "1|" + (me == null ? "" : string.Join("$", me.Gifts.Select(g => g.Id + "," + g.Sender + "," + g.Content + ","
				+ g.Date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "," + g.Amount + "," + g.IconPage + "," + g.Kind)));

		case "giftget.aspx":
		{
			if (me == null) return "0";
			int item = Int(form, "ItemIndex");
			List<Gift> taken = me.Gifts.Where(g => item == 0 || g.Id == item).ToList();
			if (taken.Count == 0) return "0";
			int[] sum = new int[5];
			foreach (Gift g in taken)
			{
				me.Gifts.Remove(g);
				AddKind(me, g.Kind, g.Amount);
				if (g.Kind >= 1 && g.Kind <= 4) sum[g.Kind] += g.Amount;
			}
			return "1|" + sum[1] + "," + sum[2] + "," + sum[3] + "," + sum[4];
		}

		case "giftsend.aspx":
		{
			Player to = ByNick(Text(form, "NickName"));
			if (me == null || to == null) return "0|1";
			to.Gifts.Add(new Gift { Id = ++lastGiftId, Sender = me.NickName, Content = "gift", Date = DateTime.Now,
				Amount = Int(form, "cnt"), IconPage = me.Icon, Kind = Int(form, "type") });
			return "1";
		}

		case "point.aspx":  // ItemType 1 grape, 2 gold, 3 tail, 4 spin
			if (me == null) return "0";
			AddKind(me, Int(form, "ItemType"), Int(form, "Cnt"));
			return "1";

		case "buy.aspx":
			if (me == null) return "0";
			me.Buys.Add(Int(form, "ItemIndex"));
			return "1";

		case "foxrank.aspx":    // 1|rankIndex|icon,nick,record$...|nick,bestRank,bestRecord
		{
			if (me == null || me.NickName.Length == 0) return "0";
			if (Int(form, "isRecord") == 1) me.BestRecord = Math.Max(me.BestRecord, Int(form, "BestRecord"));
			List<Player> all = Ranked(Players.Values);
			me.BestRank = all.IndexOf(me) + 1;
			return "1|" + RankIndex + "|" + Lines(all.Take(100)) + "|" + me.NickName + "," + me.BestRank + "," + me.BestRecord;
		}

		case "friendrank.aspx": // 1|icon,nick,record$... (the player and its friends)
			if (me == null) return "0";
			return "1|" + Lines(Ranked(Players.Values.Where(p => p == me || me.Friends.Contains(p.ClientID))));

		case "friend.aspx":     // isAdd 1 add, 2 delete
		{
			Player other = ByNick(Text(form, "NickName"));
			if (me == null || other == null || other == me) return "0|1";
			if (Int(form, "isAdd") == 2) return me.Friends.Remove(other.ClientID) ? "1" : "0|1";
			if (me.Friends.Contains(other.ClientID)) return "0|5";
			me.Friends.Add(other.ClientID);
			return "1";
		}

		case "notice.aspx":     // zWebControl only logs these replies
			string notice = Path.Combine(DataDir, "notice.txt");
			return "1|" + (File.Exists(notice) ? File.ReadAllText(notice) : "");

		case "nowrank.aspx":
			return "1|" + (Ranked(Players.Values).Count(p => p.BestRecord > Int(form, "LastRecord")) + 1);

		case "uprank.aspx":
			if (me == null) return "0";
			me.BestRecord = Math.Max(me.BestRecord, Int(form, "LastRecord"));
			return "1";
		}
		return null;
	}
}
