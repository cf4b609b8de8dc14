// Stand-in for UnityEngine.WWW: http(s) over HttpClient in the background, file:// URLs and plain paths read from disk.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>Yield it from a coroutine to wait until it is done.</summary>
	public class WWW : CustomYieldInstruction
	{
		static readonly HttpClient s_Client = new HttpClient(new SocketsHttpHandler { UseProxy = false, AutomaticDecompression = DecompressionMethods.All });

		volatile bool m_Done;
		byte[] m_Bytes = new byte[0];
		string m_Error;
		string m_Text;

		public WWW(string url) : this(url, null, null) { }

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
			{
				Task.Run(() => FetchAsync(postData, headers));
				return;
			}
			try
			{
				var path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? new Uri(url).LocalPath : url;
				m_Bytes = File.ReadAllBytes(path);
			}
			catch (Exception ex)
			{
				m_Error = ex.Message;
			}
			m_Done = true;
		}

		async Task FetchAsync(byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				// The request goes to the address that GameServerStandIn.ServerAddress.Map gives
				// for the URL rather than to the URL itself. Unity's WWW sends it to the URL as
				// written.
				using var message = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, GameServerStandIn.ServerAddress.Map(url));
				if (postData != null) message.Content = new ByteArrayContent(postData);
				if (headers != null)
					foreach (var header in headers)
					{
						// The body's own length is sent; a given Content-Length is not needed.
						if (header.Key.Equals("Content-Length", StringComparison.OrdinalIgnoreCase) || message.Headers.TryAddWithoutValidation(header.Key, header.Value)) continue;
						message.Content?.Headers.Remove(header.Key);
						message.Content?.Headers.TryAddWithoutValidation(header.Key, header.Value);
					}
				using var response = await s_Client.SendAsync(message).ConfigureAwait(false);
				m_Bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
				if ((int)response.StatusCode >= 400)
					m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception ex)
			{
				m_Error = ex.GetBaseException().Message;
			}
			m_Done = true;
		}

		public string url { get; }
		public bool isDone => m_Done;
		public override bool keepWaiting => !m_Done;
		/// <summary>Null on success.</summary>
		public string error => m_Done ? m_Error : null;
		public byte[] bytes => m_Done ? m_Bytes : null;
		public string text => m_Done ? m_Text ??= Encoding.UTF8.GetString(m_Bytes) : null;

		public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
	}
}
