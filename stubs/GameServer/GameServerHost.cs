// Stands in for the game's server: an HTTP proxy endpoint on 127.0.0.1 that answers every request
// the stand-in WWW sends it, whatever host the URL names. POST synctype=branddata: the online config
// (config.json "branddata", verbatim); POST synctype=updatedata: stores a phone's progress (with
// lStarString) or answers it back (type 2), or type 1 with config.json "activateGems" for a new phone;
// GET of a .png path: a blank placeholder icon. Each request is printed and kept in Requests (URL, synctype, form body).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using System.Web;

public static class GameServerHost {
	public class Progress {
		public int Gems { get; set; }
		public string score { get; set; }
		public string LevelScoreString { get; set; }
		public string LevelStarString { get; set; }
	}

	public class Server : IDisposable {
		public int Port;
		public Dictionary<string, Progress> Phones = new Dictionary<string, Progress>();
		public List<string> Requests = new List<string>();
		internal TcpListener listener;
		internal string brandData;
		internal int activateGems;
		internal string dataPath;

		public void Stop() {
			listener.Stop();
		}

		public void Dispose() {
			Stop();
		}
	}

	static readonly byte[] icon = MakePng(64, 64);

	public static Server Start(int port, string configPath, string dataPath = null) {
		Server server = new Server();
		using (JsonDocument config = JsonDocument.Parse(File.ReadAllText(configPath))) {
			server.brandData = config.RootElement.GetProperty("branddata").GetRawText();
			server.activateGems = config.RootElement.GetProperty("activateGems").GetInt32();
		}
		server.dataPath = dataPath;
		if (dataPath != null && File.Exists(dataPath)) {
			server.Phones = JsonSerializer.Deserialize<Dictionary<string, Progress>>(File.ReadAllText(dataPath));
		}
		server.listener = new TcpListener(IPAddress.Loopback, port);
		server.listener.Start();
		server.Port = ((IPEndPoint)server.listener.LocalEndpoint).Port;
		Task.Run(() => Accept(server));
		return server;
	}

	static async Task Accept(Server server) {
		while (true) {
			TcpClient client;
			try {
				client = await server.listener.AcceptTcpClientAsync();
			} catch (Exception) {
				return;
			}
			_ = Task.Run(() => Serve(server, client));
		}
	}

	static void Serve(Server server, TcpClient client) {
		using (client)
		using (NetworkStream stream = client.GetStream()) {
			StreamReader reader = new StreamReader(stream, Encoding.Latin1);
			string[] line = (reader.ReadLine() ?? "").Split(' ');
			if (line.Length < 3) return;
			int length = 0;
			string header;
			while (!string.IsNullOrEmpty(header = reader.ReadLine())) {
				int colon = header.IndexOf(':');
				string name = header.Substring(0, colon).Trim().ToLowerInvariant();
				string value = header.Substring(colon + 1).Trim();
				if (name == "content-length") length = int.Parse(value);
				if (name == "expect" && value.ToLowerInvariant() == "100-continue") Write(stream, "100 Continue", null, null);
			}
			char[] body = new char[length];
			for (int read = 0; read < length; ) {
				int n = reader.Read(body, read, length - read);
				if (n == 0) break;
				read += n;
			}
			string method = line[0];
			string path = new Uri(new Uri("http://localhost"), line[1]).AbsolutePath;
			NameValueCollection form = HttpUtility.ParseQueryString(new string(body));
			string synctype = form["synctype"];
			string request = method + " " + line[1] + (synctype != null ? " " + synctype : "");
			Console.WriteLine(request);
			lock (server) server.Requests.Add(request + " " + new string(body));
			if (method == "GET" && path.EndsWith(".png")) {
				Write(stream, "200 OK", "image/png", icon);
			} else if (method == "POST" && synctype == "branddata") {
				Write(stream, "200 OK", "application/json", Encoding.UTF8.GetBytes(server.brandData));
			} else if (method == "POST" && synctype == "updatedata") {
				Write(stream, "200 OK", "application/json", Encoding.UTF8.GetBytes(UpdateData(server, form)));
			} else {
				Write(stream, "404 Not Found", "text/plain", Encoding.UTF8.GetBytes("not found"));
			}
		}
	}

	static string UpdateData(Server server, NameValueCollection form) {
		string phoneId = form["phoneId"] ?? "";
		lock (server) {
			if (form["lStarString"] != null) {
				Progress p = new Progress();
				p.Gems = int.Parse(form["gems"]);
				p.score = form["score"];
				p.LevelStarString = form["lStarString"];
				p.LevelScoreString = form["lScoreString"];
				server.Phones[phoneId] = p;
				if (server.dataPath != null) {
					File.WriteAllText(server.dataPath, JsonSerializer.Serialize(server.Phones));
				}
				return JsonSerializer.Serialize(new { state = "success" });
			}
			Progress known;
			if (server.Phones.TryGetValue(phoneId, out known)) {
				return JsonSerializer.Serialize(new { state = "success", type = 2, known.score, known.LevelScoreString, known.LevelStarString, known.Gems });
			}
			return JsonSerializer.Serialize(new { state = "success", type = 1, Gems = server.activateGems });
		}
	}

	static void Write(Stream stream, string status, string type, byte[] body) {
		string head = "HTTP/1.1 " + status + "\r\n";
		if (body != null) {
			head += "Content-Type: " + type + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n";
		}
		byte[] bytes = Encoding.ASCII.GetBytes(head + "\r\n");
		stream.Write(bytes, 0, bytes.Length);
		if (body != null) stream.Write(body, 0, body.Length);
		stream.Flush();
	}

	// A blank (white) RGB PNG of that size.
	static byte[] MakePng(int width, int height) {
		MemoryStream raw = new MemoryStream();
		using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true)) {
			byte[] row = new byte[1 + width * 3];
			Array.Fill(row, (byte)255);
			row[0] = 0;
			for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
		}
		MemoryStream png = new MemoryStream();
		png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
		byte[] ihdr = new byte[13];
		BigEndian(ihdr, 0, (uint)width);
		BigEndian(ihdr, 4, (uint)height);
		ihdr[8] = 8;
		ihdr[9] = 2;
		Chunk(png, "IHDR", ihdr);
		Chunk(png, "IDAT", raw.ToArray());
		Chunk(png, "IEND", new byte[0]);
		return png.ToArray();
	}

	static void Chunk(MemoryStream png, string type, byte[] data) {
		byte[] chunk = new byte[12 + data.Length];
		BigEndian(chunk, 0, (uint)data.Length);
		Encoding.ASCII.GetBytes(type, 0, 4, chunk, 4);
		data.CopyTo(chunk, 8);
		uint crc = 0xFFFFFFFF;
		for (int i = 4; i < 8 + data.Length; i++) {
			crc ^= chunk[i];
			for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
		}
		BigEndian(chunk, 8 + data.Length, ~crc);
		png.Write(chunk, 0, chunk.Length);
	}

	static void BigEndian(byte[] buffer, int offset, uint value) {
		buffer[offset] = (byte)(value >> 24);
		buffer[offset + 1] = (byte)(value >> 16);
		buffer[offset + 2] = (byte)(value >> 8);
		buffer[offset + 3] = (byte)value;
	}
}
