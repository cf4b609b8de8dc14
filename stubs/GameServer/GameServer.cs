// Stand-in for the game's own backend (the *.gameserver.example API, the analytics.example collector and
// the content host): a plain HTTP server on 127.0.0.1 that the host starts. It serves data/manifest.json
// as the manifest, data/ files as content, answers identify/push/analytics calls plainly and always
// answers a receipt check as invalid.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace GameServerStandIn
{
	public static class GameServer
	{
		static HttpListener s_Listener;
		static string s_DataFolder;
		static readonly object s_Lock = new object();
		static readonly List<string> s_AnalyticsBatches = new List<string>();

		public static string Address { get; private set; }
		public static bool Running => s_Listener != null && s_Listener.IsListening;

		/// <summary>Bodies of the analytics batches received, oldest first.</summary>
		public static List<string> AnalyticsBatches
		{
			get { lock (s_Lock) return new List<string>(s_AnalyticsBatches); }
		}

		public static string Start(string dataFolder, int port = 0)
		{
			Stop();
			s_DataFolder = dataFolder;
			for (int attempt = 0; ; attempt++)
			{
				int p = port != 0 ? port : 20000 + Random.Shared.Next(30000);
				var listener = new HttpListener();
				listener.Prefixes.Add($"http://127.0.0.1:{p}/");
				try
				{
					listener.Start();
				}
				catch (HttpListenerException) when (port == 0 && attempt < 20)
				{
					continue;
				}
				s_Listener = listener;
				Address = $"http://127.0.0.1:{p}";
				break;
			}
			var thread = new Thread(() => Serve(s_Listener)) { IsBackground = true, Name = "GameServer" };
			thread.Start();
			return Address;
		}

		public static void Stop()
		{
			var listener = s_Listener;
			s_Listener = null;
			if (listener != null)
			{
				try { listener.Stop(); listener.Close(); } catch (ObjectDisposedException) { }
			}
		}

		static void Serve(HttpListener listener)
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try { context = listener.GetContext(); }
				catch (Exception) { return; }
				ThreadPool.QueueUserWorkItem(_ => Answer(context));
			}
		}

		static void Answer(HttpListenerContext context)
		{
			var request = context.Request;
			var response = context.Response;
			string body;
			using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
				body = reader.ReadToEnd();
			string path = request.Url.AbsolutePath;
			int status = 200;
			byte[] payload;
			try
			{
				if (path.StartsWith("/manifest/"))
					payload = Json(ManifestAnswer(path.EndsWith("/hasnew/"), request.QueryString["saved_hash"]));
				else if (path == "/users/identify")
				{
					response.AddHeader("mcs-install-id", request.Headers["mcs-install-id"] ?? Guid.NewGuid().ToString("N"));
					response.AddHeader("mcs-nonce", Guid.NewGuid().ToString("N"));
					payload = Json($"{{\"user_id\":\"{Field(body, "user_id") ?? Guid.NewGuid().ToString("N")}\",\"user_token\":\"{Guid.NewGuid():N}\"}}");
				}
				else if (path.EndsWith("/collect.php"))
				{
					lock (s_Lock) s_AnalyticsBatches.Add(body);
					payload = Json($"{{\"jalnodor_id\":\"{Field(body, "uid") ?? Guid.NewGuid().ToString("N")}\"}}");
				}
				else if (path == "/purchase/validate")
					payload = Json("{\"isValid\":false}");
				else if (path.StartsWith("/content/"))
				{
					string file = ContentFile(path.Substring("/content/".Length));
					if (file == null)
					{
						status = 404;
						payload = Encoding.UTF8.GetBytes("not found");
					}
					else
					{
						payload = File.ReadAllBytes(file);
						response.AddHeader("Last-Modified", File.GetLastWriteTimeUtc(file).ToString("R"));
					}
				}
				else
					payload = Json("{}");
			}
			catch (Exception e)
			{
				status = 500;
				payload = Encoding.UTF8.GetBytes(e.Message);
			}
			response.StatusCode = status;
			response.ContentLength64 = payload.Length;
			try
			{
				if (request.HttpMethod != "HEAD")
					response.OutputStream.Write(payload, 0, payload.Length);
				response.Close();
			}
			catch (Exception) { }
		}

		static string ManifestAnswer(bool onlyAskNew, string savedHash)
		{
			byte[] manifest = File.ReadAllBytes(Path.Combine(s_DataFolder, "manifest.json"));
			string hash = Convert.ToHexString(SHA1.HashData(manifest)).ToLowerInvariant();
			bool isNew = savedHash != hash;
			long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			var answer = new StringBuilder($"{{\"timestamp\":{now},\"new_manifest\":{(isNew ? "true" : "false")}");
			if (isNew && !onlyAskNew)
				answer.Append($",\"manifest_hash\":\"{hash}\",\"manifest_revision_id\":\"{hash.Substring(0, 8)}\",\"manifest\":").Append(Encoding.UTF8.GetString(manifest));
			return answer.Append('}').ToString();
		}

		/// <summary>A non-empty string field of a JSON body, or null.</summary>
		static string Field(string body, string name)
		{
			string key = $"\"{name}\":\"";
			int start = body.IndexOf(key, StringComparison.Ordinal);
			if (start >= 0)
			{
				start += key.Length;
				int end = body.IndexOf('"', start);
				if (end > start)
					return body.Substring(start, end - start);
			}
			return null;
		}

		static string ContentFile(string relative)
		{
			string root = Path.GetFullPath(s_DataFolder);
			string full = Path.GetFullPath(Path.Combine(root, Uri.UnescapeDataString(relative)));
			if (!full.StartsWith(root + Path.DirectorySeparatorChar) || !File.Exists(full))
				return null;
			return full;
		}

		static byte[] Json(string text) => Encoding.UTF8.GetBytes(text);
	}

	/// <summary>
	/// The setting that points the game's server addresses at this machine: requests to the
	/// placeholder hosts (*.example) go to <see cref="Value"/> instead, keeping their path and query.
	/// </summary>
	public static class ServerAddress
	{
		public static string Value;

		public static Uri Map(Uri uri)
		{
			if (string.IsNullOrEmpty(Value) || uri == null || !uri.IsAbsoluteUri || !uri.Host.EndsWith(".example", StringComparison.OrdinalIgnoreCase))
				return uri;
			return new Uri(new Uri(Value), uri.PathAndQuery);
		}

		public static string Map(string url) => Uri.TryCreate(url, UriKind.Absolute, out var uri) ? Map(uri).ToString() : url;
	}
}
