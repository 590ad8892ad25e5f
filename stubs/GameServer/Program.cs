// Stand-in of the game's server: the console start. Listens on http://127.0.0.1:PORT/ and hands each
// GET/POST (query and url-encoded form fields) to Server, one request at a time.
// Usage: GameServer --port N --data FILE [--error CODE]
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Web;

namespace GameServer {
	static class Program {
		static int Main(string[] args) {
			int port = 0;
			int error = 0;
			string data = null;
			for(int i = 0; i + 1 < args.Length; i += 2) {
				switch(args[i]) {
					case "--port": port = int.Parse(args[i + 1]); break;
					case "--data": data = args[i + 1]; break;
					case "--error": error = int.Parse(args[i + 1]); break;
					default: return Usage("unknown option " + args[i]);
				}
			}
			if(port <= 0 || data == null) {
				return Usage("--port and --data are required");
			}
			Server server;
			try {
				server = new Server(data, error);
			} catch(Exception e) {
				if(!(e is IOException || e is JsonException || e is InvalidOperationException)) {
					throw;
				}
				Console.Error.WriteLine("cannot read data file " + data + ": " + e.Message);
				return 1;
			}
			HttpListener listener = new HttpListener();
			string prefix = "http://127.0.0.1:" + port + "/";
			listener.Prefixes.Add(prefix);
			listener.Start();
			Console.WriteLine("listening on " + prefix);
			while(true) {
				HttpListenerContext context = listener.GetContext();
				Answer(server, context);
			}
		}

		static int Usage(string why) {
			Console.Error.WriteLine(why);
			Console.Error.WriteLine("usage: GameServer --port N --data FILE [--error CODE]");
			return 2;
		}

		static void Answer(Server server, HttpListenerContext context) {
			HttpListenerRequest request = context.Request;
			NameValueCollection fields = HttpUtility.ParseQueryString(request.Url.Query);
			if(request.HasEntityBody) {
				using(StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8)) {
					fields.Add(HttpUtility.ParseQueryString(reader.ReadToEnd()));
				}
			}
			Dictionary<string, string> form = new Dictionary<string, string>();
			foreach(string key in fields.AllKeys) {
				if(key != null) {
					form[key] = fields[key];
				}
			}
			string path = request.Url.AbsolutePath;
			string name = path.Substring(path.LastIndexOf('/') + 1);
			object reply = server.Handle(name, form);
			string text = JsonSerializer.Serialize(reply);
			Console.WriteLine(request.HttpMethod + " " + path + " userId=" + (form.ContainsKey("userId") ? form["userId"] : "") + " -> " + text);
			byte[] body = Encoding.UTF8.GetBytes(text);
			context.Response.ContentType = "application/json; charset=utf-8";
			context.Response.ContentLength64 = body.Length;
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}
	}
}
