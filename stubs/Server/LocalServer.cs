// Stands in for the game's servers, on 127.0.0.1 (HttpListener). Requests are routed by path alone (the engine
// stand-in sends every request here, path and query kept, when STUB_SERVER_URL is set):
//   GET  /                            country lookup: "127.0.0.1<br>US"
//   GET  .../FacebookAdsConfig.php    "false"
//   GET  .../InterstitialConfig.php   the interstitial choice: env STUB_INTERSTITIAL (default "3")
//   POST .../app.php                  the game's data server, form (or query) field action:
//                                       add     stores the player's record (by game_name + facebook_id), answers "ok";
//                                               the records are kept in server-records.json in the data folder
//                                       get     answers "false" or the stored record {"coins":..,"money":..,"cur_process":..}
//                                       launch, pay  stored, answer "ok"
//   GET  /HouseAd/HouseAd.json        the house-ad listing (data/HouseAdData.cs)
//   GET  /HouseAd/<PicUrl>            a blank 400x200 PNG for each listed picture
// Anything else answers 404.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Web;

namespace StubServer
{
	public class LocalServer
	{
		private readonly object _lock = new object();
		private readonly Dictionary<string, Dictionary<string, string>> _records = new Dictionary<string, Dictionary<string, string>>();
		private readonly List<Dictionary<string, string>> _posts = new List<Dictionary<string, string>>();
		private readonly HashSet<string> _pictures = new HashSet<string>();
		private byte[] _picture;
		private HttpListener _listener;
		private readonly string _recordsFile;

		// The records an earlier run stored in dataFolder are read back (null: kept in memory only).
		public LocalServer(string dataFolder = null)
		{
			if (dataFolder == null)
			{
				return;
			}
			_recordsFile = Path.Combine(dataFolder, "server-records.json");
			if (File.Exists(_recordsFile))
			{
				foreach (var player in (Dictionary<string, object>)MiniJSON.Json.Deserialize(File.ReadAllText(_recordsFile)))
				{
					var record = new Dictionary<string, string>();
					foreach (var field in (Dictionary<string, object>)player.Value)
					{
						record[field.Key] = (string)field.Value;
					}
					_records[player.Key] = record;
				}
			}
		}

		public string BaseUrl { get; private set; }

		// Starts listening on 127.0.0.1:port (0 = a free port); answers the base URL, e.g. "http://127.0.0.1:5123".
		public string Start(int port)
		{
			if (port == 0)
			{
				var probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			foreach (object item in (List<object>)MiniJSON.Json.Deserialize(HouseAdData.Listing))
			{
				_pictures.Add((string)((Dictionary<string, object>)item)["PicUrl"]);
			}
			_picture = BlankPng.Make(400, 200);

			BaseUrl = "http://127.0.0.1:" + port;
			_listener = new HttpListener();
			_listener.Prefixes.Add(BaseUrl + "/");
			_listener.Start();
			Task.Run(Serve);
			return BaseUrl;
		}

		public void Stop()
		{
			if (_listener != null)
			{
				_listener.Close();
				_listener = null;
			}
		}

		// The posts stored for an action ("add", "launch", "pay"), oldest first, each as its fields.
		public List<Dictionary<string, string>> StoredPosts(string action)
		{
			lock (_lock)
			{
				return _posts.FindAll(p => p["action"] == action).ConvertAll(p => new Dictionary<string, string>(p));
			}
		}

		private async Task Serve()
		{
			var listener = _listener;
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = await listener.GetContextAsync();
				}
				catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
				{
					return;
				}
				try
				{
					Answer(context);
				}
				catch (Exception e)
				{
					Console.WriteLine("[StubServer] " + e.Message);
					context.Response.Abort();
				}
			}
		}

		private void Answer(HttpListenerContext context)
		{
			HttpListenerRequest request = context.Request;
			string path = request.Url.AbsolutePath;
			NameValueCollection fields = HttpUtility.ParseQueryString(request.Url.Query);
			if (request.HasEntityBody)
			{
				using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
				{
					fields.Add(HttpUtility.ParseQueryString(reader.ReadToEnd()));
				}
			}

			if (path == "/")
			{
				Send(context, 200, "text/plain", Encoding.UTF8.GetBytes("127.0.0.1<br>US"));
			}
			else if (path.EndsWith("/FacebookAdsConfig.php", StringComparison.Ordinal))
			{
				Send(context, 200, "text/plain", Encoding.UTF8.GetBytes("false"));
			}
			else if (path.EndsWith("/InterstitialConfig.php", StringComparison.Ordinal))
			{
				string choice = Environment.GetEnvironmentVariable("STUB_INTERSTITIAL");
				Send(context, 200, "text/plain", Encoding.UTF8.GetBytes(string.IsNullOrEmpty(choice) ? "3" : choice));
			}
			else if (path.EndsWith("/app.php", StringComparison.Ordinal))
			{
				Send(context, 200, "text/plain", Encoding.UTF8.GetBytes(DataServer(fields)));
			}
			else if (path == "/HouseAd/HouseAd.json")
			{
				Send(context, 200, "application/json", Encoding.UTF8.GetBytes(HouseAdData.Listing));
			}
			else if (path.StartsWith("/HouseAd/", StringComparison.Ordinal) && _pictures.Contains(path.Substring("/HouseAd/".Length)))
			{
				Send(context, 200, "image/png", _picture);
			}
			else
			{
				Send(context, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
			}
		}

		private string DataServer(NameValueCollection fields)
		{
			var post = new Dictionary<string, string>();
			foreach (string key in fields.AllKeys)
			{
				if (key != null)
				{
					post[key] = fields[key];
				}
			}
			string action = fields["action"] ?? string.Empty;
			string player = (fields["game_name"] ?? string.Empty) + "\n" + (fields["facebook_id"] ?? string.Empty);
			lock (_lock)
			{
				switch (action)
				{
					case "add":
						_records[player] = post;
						_posts.Add(post);
						if (_recordsFile != null)
						{
							var all = new Dictionary<string, object>();
							foreach (var pair in _records)
							{
								all[pair.Key] = pair.Value;
							}
							File.WriteAllText(_recordsFile, MiniJSON.Json.Serialize(all));
						}
						return "ok";
					case "launch":
					case "pay":
						_posts.Add(post);
						return "ok";
					case "get":
						Dictionary<string, string> record;
						if (!_records.TryGetValue(player, out record))
						{
							return "false";
						}
						return MiniJSON.Json.Serialize(new Dictionary<string, object>
						{
							{ "coins", Number(record, "coins") },
							{ "money", Number(record, "money") },
							{ "cur_process", Number(record, "cur_process") },
						});
					default:
						return "false";
				}
			}
		}

		// a stored field as the number it holds (the JSON reader's long or double), else as its text
		private static object Number(Dictionary<string, string> record, string key)
		{
			string s;
			record.TryGetValue(key, out s);
			return MiniJSON.Json.Deserialize(s ?? string.Empty) ?? s;
		}

		private static void Send(HttpListenerContext context, int status, string contentType, byte[] body)
		{
			HttpListenerResponse response = context.Response;
			response.StatusCode = status;
			response.ContentType = contentType;
			response.ContentLength64 = body.Length;
			response.OutputStream.Write(body, 0, body.Length);
			response.Close();
		}
	}
}
