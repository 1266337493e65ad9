// Stand-in for Unity's engine (WWW, WWWForm): real HTTP on a background task (a coroutine that yields it waits for the
// answer in its next frame, so runs don't hang on real time), every request through the stand-in's own proxy setting,
// the environment variable UNITY_STANDIN_PROXY (e.g. http://127.0.0.1:7538); unset, a request fails at once.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine {
	public class WWWForm {
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}

	public class WWW {
		static Dictionary<string, HttpClient> clients = new Dictionary<string, HttpClient>();
		volatile bool done;
		internal Task task;
		byte[] _bytes = new byte[0];
		string _error;

		public WWW(string url) : this(url, (WWWForm)null) { }
		public WWW(string url, WWWForm form) {
			string proxy = Environment.GetEnvironmentVariable("UNITY_STANDIN_PROXY");
			if (string.IsNullOrEmpty(proxy)) {
				_error = "no network (UNITY_STANDIN_PROXY is not set)";
				done = true;
				return;
			}
			HttpClient client = Client(proxy);
			task = Task.Run(async () => {
				try {
					HttpResponseMessage response = form == null
						? await client.GetAsync(url)
						: await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
					_bytes = await response.Content.ReadAsByteArrayAsync();
					if (!response.IsSuccessStatusCode) _error = (int)response.StatusCode + " " + response.ReasonPhrase;
				} catch (Exception e) {
					_error = e.Message;
				}
				done = true;
			});
		}

		static HttpClient Client(string proxy) {
			lock (clients) {
				if (!clients.TryGetValue(proxy, out HttpClient client)) {
					client = new HttpClient(new HttpClientHandler { Proxy = new WebProxy(proxy), UseProxy = true }) { Timeout = TimeSpan.FromSeconds(10) };
					clients[proxy] = client;
				}
				return client;
			}
		}

		public string error { get { return done ? _error : null; } }
		public byte[] bytes { get { return done ? _bytes : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		// texture: a blank Texture2D (the picture is not decoded).
		public Texture2D texture { get { return new Texture2D(); } }
	}
}
