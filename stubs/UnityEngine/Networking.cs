// Stand-in for the Unity engine's HTTP classes (UnityEngine.WWW, WWWForm, UnityEngine.Networking.UnityWebRequest,
// DownloadHandler, UnityWebRequestTexture): real HTTP through HttpClient. When STUB_SERVER_URL is set, every
// request goes to that address (scheme, host and port replaced; path and query kept). Otherwise only local
// hosts are contacted; any other host fails at once, as with no network.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}

	public sealed class WWW
	{
		internal readonly AsyncOperation op;
		readonly Networking.Net.Result result;

		public WWW(string url, WWWForm form)
		{
			result = Networking.Net.Start(url, form == null ? null : new FormUrlEncodedContent(form.fields), out op);
		}

		internal bool isDone { get { return op.isDone; } }
		/// <summary>
		/// Both properties wait for the request to finish, for up to 35 seconds, before answering.
		/// Unity's WWW answers at once instead, and gives an empty text while the download is still
		/// running.
		/// </summary>
		public string error { get { Networking.Net.Await(op); return result.error; } }
		public string text { get { Networking.Net.Await(op); return result.body == null ? "" : Encoding.UTF8.GetString(result.body); } }
	}
}

namespace UnityEngine.Networking
{
	public class DownloadHandler
	{
		internal Net.Result result;
		public byte[] data { get { return result == null ? null : result.body; } }
		public string text { get { return result == null || result.body == null ? null : Encoding.UTF8.GetString(result.body); } }
	}

	public sealed class UnityWebRequestAsyncOperation : AsyncOperation { }

	public class UnityWebRequest : IDisposable
	{
		Net.Result result;
		UnityWebRequestAsyncOperation op;

		readonly string url;
		readonly DownloadHandler handler = new DownloadHandler();

		UnityWebRequest(string url) { this.url = url; }

		public DownloadHandler downloadHandler { get { return handler; } }

		public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri); }

		public UnityWebRequestAsyncOperation Send()
		{
			// A second call hands back the same operation. Unity instead throws when a request
			// that was already sent is sent again.
			if (op != null) return op;
			op = new UnityWebRequestAsyncOperation();
			AsyncOperation started;
			result = Net.Start(url, null, out started);
			op.doneCheck = started.doneCheck;
			op.task = started.task;
			handler.result = result;
			return op;
		}
		public bool isNetworkError { get { return result != null && result.done && result.networkError; } }
		public string error { get { return result == null || !result.done ? null : result.error; } }
		public long responseCode { get { return result == null || !result.done ? 0 : result.status; } }
		/// <summary>
		/// Does nothing in this stub, whereas Unity's Dispose frees the request and its download
		/// handler.
		/// </summary>
		public void Dispose() { }
	}

	public static class UnityWebRequestTexture
	{
		/// <summary>
		/// A plain GET: the handler keeps the raw bytes and decodes no texture, unlike Unity's,
		/// which builds a texture from the answer.
		/// </summary>
		public static UnityWebRequest GetTexture(string uri) { return UnityWebRequest.Get(uri); }
	}

	internal static class Net
	{
		internal sealed class Result
		{
			public volatile bool done;
			public bool networkError;
			public int status;
			public string error;
			public byte[] body;
		}

		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

		internal static string Redirect(string url, out string refusal)
		{
			refusal = null;
			Uri u;
			if (!Uri.TryCreate(url, UriKind.Absolute, out u) || (u.Scheme != "http" && u.Scheme != "https"))
			{
				refusal = "Cannot resolve destination host";
				return null;
			}
			string server = Environment.GetEnvironmentVariable("STUB_SERVER_URL");
			if (!string.IsNullOrEmpty(server)) return server.TrimEnd('/') + u.PathAndQuery;
			if (u.IsLoopback) return url;
			refusal = "Cannot resolve destination host";
			return null;
		}

		internal static Result Start(string url, HttpContent content, out AsyncOperation op)
		{
			Result r = new Result();
			op = new AsyncOperation();
			op.doneCheck = () => r.done;
			string refusal;
			string target = Redirect(url, out refusal);
			if (target == null)
			{
				r.networkError = true;
				r.error = refusal;
				r.done = true;
				return r;
			}
			op.task = Task.Run(async () =>
			{
				try
				{
					HttpResponseMessage resp = content == null ? await client.GetAsync(target) : await client.PostAsync(target, content);
					r.status = (int)resp.StatusCode;
					r.body = await resp.Content.ReadAsByteArrayAsync();
					if (r.status >= 400) r.error = "HTTP/1.1 " + r.status + " " + resp.ReasonPhrase;
				}
				catch (Exception ex)
				{
					r.networkError = true;
					r.error = ex is TaskCanceledException ? "Request timeout" : "Cannot connect to destination host";
				}
				finally { r.done = true; }
			});
			return r;
		}

		// The frame loop waits here for a request a coroutine yields, so a run repeats frame for frame.
		internal static void Await(AsyncOperation op)
		{
			if (op != null && op.task != null && !op.task.IsCompleted) op.task.Wait(TimeSpan.FromSeconds(35));
		}
	}
}
