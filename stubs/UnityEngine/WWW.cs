// Stand-in for UnityEngine.WWW and WWWForm: a real HTTP GET (or form POST) through one shared
// HttpClient; a coroutine yielding it resumes once it is done. Facebook picture URLs answer at once, blank.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine {
	public class WWW : IDisposable {
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		readonly string requestUrl;
		readonly Task task;
		string body = "";
		string failure;
		volatile bool done;

		public WWW(string url) : this(url, null) {
		}

		public WWW(string url, WWWForm form) {
			requestUrl = url;
			// Facebook's profile pictures: the Facebook stand-in has none, so they load at once as the blank texture.
			if (url.StartsWith("https://graph.facebook.com/")) {
				done = true;
				task = Task.CompletedTask;
				return;
			}
			task = Send(form == null ? null : new FormUrlEncodedContent(form.fields));
		}

		async Task Send(HttpContent content) {
			try {
				HttpResponseMessage reply = content == null
					? await client.GetAsync(requestUrl).ConfigureAwait(false)
					: await client.PostAsync(requestUrl, content).ConfigureAwait(false);
				body = await reply.Content.ReadAsStringAsync().ConfigureAwait(false);
				if (!reply.IsSuccessStatusCode) {
					failure = "HTTP " + (int)reply.StatusCode;
				}
			} catch (Exception e) {
				failure = e.InnerException != null && !(e is TaskCanceledException) ? e.InnerException.Message : e.Message;
			}
			done = true;
		}

		// Used by the scheduler: wait for the reply (at most the timeout).
		internal void Wait(int milliseconds) {
			try {
				task.Wait(milliseconds);
			} catch (AggregateException) {
			}
			if (!done) {
				failure = "Request timed out";
				done = true;
			}
		}

		public string url {
			get { return requestUrl; }
		}

		public bool isDone {
			get { return done; }
		}

		public string text {
			get { return done ? body : ""; }
		}

		public string error {
			get { return done ? failure : null; }
		}

		public Texture2D texture {
			get { return new Texture2D(8, 8); }
		}

		public void Dispose() {
		}
	}

	public sealed class WWWForm {
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) {
			fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
		}

		public void AddField(string fieldName, int i) {
			AddField(fieldName, i.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}
	}
}
