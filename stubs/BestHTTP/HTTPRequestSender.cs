// Stand-in for BestHTTP's HTTPRequest and HTTPResponse: a real request over HttpClient, answered on the player loop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace BestHTTP
{
	public sealed class HTTPRequest : IDisposable
	{
		readonly List<KeyValuePair<string, string>> m_Headers = new List<KeyValuePair<string, string>>();
		CancellationTokenSource m_Cancel;

		public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback)
		{
			Uri = uri;
			MethodType = methodType;
			Callback = callback;
		}

		public Uri Uri { get; }
		public HTTPMethods MethodType { get; }
		public OnRequestFinishedDelegate Callback { get; set; }
		public OnDownloadProgressDelegate OnProgress;
		public byte[] RawData { get; set; }
		public TimeSpan ConnectTimeout { get; set; } = TimeSpan.FromSeconds(20);
		public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(60);

		public void AddHeader(string name, string value) => m_Headers.Add(new KeyValuePair<string, string>(name, value));

		/// <summary>
		/// Starts the request in the background. The callback comes on a later frame of the player loop, with
		/// a null response when no answer arrived (refused connection, timeout, abort).
		/// </summary>
		public HTTPRequest Send()
		{
			HTTPManager.EnsureDispatcher();
			var cancel = m_Cancel = new CancellationTokenSource(Timeout);
			Task.Run(() => RunAsync(cancel));
			return this;
		}

		async Task RunAsync(CancellationTokenSource cancel)
		{
			HTTPResponse response = null;
			try
			{
				response = await FetchAsync(cancel.Token).ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				// A failure here is only printed, and the callback then gets a null response;
				// BestHTTP also records it in the request's State and Exception, which this stub
				// does not have.
				string reason = cancel.IsCancellationRequested ? "aborted or timed out (" + Timeout + ")" : ex.GetBaseException().Message;
				Console.WriteLine("BestHTTP: " + MethodType + " " + Uri + " failed: " + reason);
			}
			HTTPManager.MainThreadQueue.Enqueue(() => Callback?.Invoke(this, response));
		}

		async Task<HTTPResponse> FetchAsync(CancellationToken token)
		{
			// Unlike BestHTTP, which sends to the URI as given, this stub first redirects any host
			// ending in .example to ServerAddress.Value, keeping its path and query.
			using var message = new HttpRequestMessage(new HttpMethod(MethodType.ToString().ToUpperInvariant()), GameServerStandIn.ServerAddress.Map(Uri));
			message.Options.Set(HTTPManager.ConnectTimeoutKey, ConnectTimeout);
			if (RawData != null) message.Content = new ByteArrayContent(RawData);
			foreach (var header in m_Headers)
			{
				if (message.Headers.TryAddWithoutValidation(header.Key, header.Value)) continue;
				// Content headers (content-type ...) go with the body; a request without a body has none.
				if (message.Content != null && !header.Key.Equals("content-length", StringComparison.OrdinalIgnoreCase))
				{
					message.Content.Headers.Remove(header.Key);
					message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
				}
			}

			using var answer = await HTTPManager.Client.SendAsync(message, HttpCompletionOption.ResponseHeadersRead, token).ConfigureAwait(false);
			var headers = new Dictionary<string, List<string>>();
			void AddHeaders(System.Net.Http.Headers.HttpHeaders source)
			{
				foreach (var h in source)
				{
					var key = h.Key.ToLowerInvariant();
					if (!headers.TryGetValue(key, out var values)) headers[key] = values = new List<string>();
					values.AddRange(h.Value);
				}
			}
			AddHeaders(answer.Headers);
			AddHeaders(answer.Content.Headers);

			var body = new MemoryStream();
			int length = (int)(answer.Content.Headers.ContentLength ?? 0);
			using (var stream = await answer.Content.ReadAsStreamAsync(token).ConfigureAwait(false))
			{
				var buffer = new byte[16384];
				int read;
				while ((read = await stream.ReadAsync(buffer, 0, buffer.Length, token).ConfigureAwait(false)) > 0)
				{
					body.Write(buffer, 0, read);
					int downloaded = (int)body.Length;
					HTTPManager.MainThreadQueue.Enqueue(() => OnProgress?.Invoke(this, downloaded, Math.Max(length, downloaded)));
				}
			}
			return new HTTPResponse((int)answer.StatusCode, answer.ReasonPhrase ?? string.Empty, headers, body.ToArray());
		}

		/// <summary>Stops the request if it is still running.</summary>
		public void Dispose() => m_Cancel?.Cancel();
	}

	public sealed class HTTPResponse : IDisposable
	{
		string m_Text;

		internal HTTPResponse(int statusCode, string message, Dictionary<string, List<string>> headers, byte[] data)
		{
			StatusCode = statusCode;
			Message = message;
			Headers = headers;
			Data = data;
		}

		public int StatusCode { get; }
		public string Message { get; }
		public bool IsSuccess => StatusCode >= 200 && StatusCode < 300;
		/// <summary>Header names in lower case.</summary>
		public Dictionary<string, List<string>> Headers { get; }
		public byte[] Data { get; private set; }
		public string DataAsText => m_Text ??= Data == null ? null : Encoding.UTF8.GetString(Data);

		public void Dispose()
		{
			Data = null;
		}
	}
}
