// Stand-in for BestHTTP's HTTPManager and HTTPProxy: one shared HttpClient, callbacks handed to the player loop.
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using BestHTTP.Authentication;
using UnityEngine;

namespace BestHTTP
{
	public sealed class HTTPProxy
	{
		public HTTPProxy(Uri address, Credentials credentials, bool isTransparent)
		{
			Address = address;
			Credentials = credentials;
			IsTransparent = isTransparent;
		}

		public Uri Address { get; }
		public Credentials Credentials { get; }
		public bool IsTransparent { get; }
	}

	public static class HTTPManager
	{
		static HTTPProxy s_Proxy;
		static HttpClient s_Client;
		static HTTPDispatcher s_Dispatcher;
		static readonly object s_Lock = new object();
		internal static readonly HttpRequestOptionsKey<TimeSpan> ConnectTimeoutKey = new HttpRequestOptionsKey<TimeSpan>("BestHTTP.ConnectTimeout");
		internal static readonly ConcurrentQueue<Action> MainThreadQueue = new ConcurrentQueue<Action>();

		/// <summary>Proxy for every request sent after it is set.</summary>
		public static HTTPProxy Proxy
		{
			get => s_Proxy;
			set
			{
				lock (s_Lock)
				{
					s_Proxy = value;
					s_Client = null;
				}
			}
		}

		internal static HttpClient Client
		{
			get
			{
				lock (s_Lock)
					return s_Client ??= CreateClient(s_Proxy);
			}
		}

		static HttpClient CreateClient(HTTPProxy proxy)
		{
			var handler = new SocketsHttpHandler
			{
				AutomaticDecompression = DecompressionMethods.All,
				ConnectCallback = ConnectAsync,
			};
			if (proxy != null)
			{
				// IsTransparent is never read here: every request goes through the WebProxy as
				// .NET handles it, whereas BestHTTP uses the flag to decide whether plain-HTTP
				// requests are tunnelled through the proxy with CONNECT.
				var webProxy = new WebProxy(proxy.Address);
				if (proxy.Credentials != null) webProxy.Credentials = new NetworkCredential(proxy.Credentials.UserName, proxy.Credentials.Password);
				handler.Proxy = webProxy;
				handler.UseProxy = true;
			}
			else handler.UseProxy = false;
			return new HttpClient(handler) { Timeout = Timeout.InfiniteTimeSpan };
		}

		// Opens the connection within the request's own ConnectTimeout.
		static async System.Threading.Tasks.ValueTask<System.IO.Stream> ConnectAsync(SocketsHttpConnectionContext context, CancellationToken token)
		{
			using var cts = CancellationTokenSource.CreateLinkedTokenSource(token);
			if (context.InitialRequestMessage.Options.TryGetValue(ConnectTimeoutKey, out var timeout) && timeout > TimeSpan.Zero)
				cts.CancelAfter(timeout);
			var socket = new Socket(SocketType.Stream, ProtocolType.Tcp) { NoDelay = true };
			try
			{
				await socket.ConnectAsync(context.DnsEndPoint, cts.Token).ConfigureAwait(false);
				return new NetworkStream(socket, true);
			}
			catch (OperationCanceledException) when (!token.IsCancellationRequested)
			{
				socket.Dispose();
				throw new TimeoutException("Connection to " + context.DnsEndPoint + " timed out after " + timeout + ".");
			}
			catch
			{
				socket.Dispose();
				throw;
			}
		}

		/// <summary>Queues work for the main thread; the dispatcher object is made on first use, from the main thread.</summary>
		internal static void EnsureDispatcher()
		{
			if (s_Dispatcher != null) return;
			var go = new GameObject("BestHTTP.Dispatcher") { hideFlags = HideFlags.HideAndDontSave };
			UnityEngine.Object.DontDestroyOnLoad(go);
			s_Dispatcher = go.AddComponent<HTTPDispatcher>();
		}
	}

	/// <summary>Runs finished-request callbacks on the player loop, each frame.</summary>
	internal sealed class HTTPDispatcher : MonoBehaviour
	{
		void Update()
		{
			int count = HTTPManager.MainThreadQueue.Count;
			while (count-- > 0 && HTTPManager.MainThreadQueue.TryDequeue(out var action))
			{
				try { action(); }
				catch (Exception ex) { Debug.LogException(ex); }
			}
		}
	}
}

// HTTPRequest.cs (src/BestHTTP) names this namespace in a using line.
namespace BestHTTP.Cookies { }
