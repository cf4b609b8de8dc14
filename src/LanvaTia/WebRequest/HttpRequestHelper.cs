/*
 * Static entry points for GET and HEAD requests. Each builds a BestHttpWebRequest with default
 * options (20 s connect, 60 s total, one attempt) and sends it immediately. The coroutine manager
 * taken from the static Dependencies object is used only for retry backoff. With the default
 * single attempt, it is passed along but never run.
 */
using BestHTTP;
using Zenject;

using CoreUtil = LanvaTia.App.Core;

namespace LanvaTia.WebRequest
{
    /// <summary>
    /// Helper methods to make HTTP GET requests to a provided URL.
    /// </summary>
    public static class HttpRequestHelper
    {
        /// <summary>
        /// Starts uninjected, so coroutineManager stays null until something injects this instance;
        /// each request keeps whatever value is present when it is built.
        /// </summary>
        public static HttpRequestDependencies Dependencies = new HttpRequestDependencies();

        private static void SendRequest<TResponse>(string url, BestHTTP.HTTPMethods method, HttpRequestOptions options, HttpProgressDelegate progressCallback, HttpResponseCompleteDelegate<TResponse> responseCallback) where TResponse : AbstractHttpResponse, new()
        {
			BestHttpWebRequest<TResponse> baseWebRequest = new BestHttpWebRequest<TResponse>(url, method, options, Dependencies.coroutineManager, responseCallback);

            // Subscribed before Send so that no progress report is missed.
            if ( progressCallback != null )
                baseWebRequest.onHttpProgress += progressCallback;

            baseWebRequest.Send();
        }

        /// <param name="responseCallback">The response callback.</param>
        public static void GetText(string url, HttpResponseCompleteDelegate<HttpTextResponse> responseCallback)
        {
			// The text response stores the body as a string once the request succeeds.
			HttpRequestHelper.SendRequest( url, BestHTTP.HTTPMethods.Get, new HttpRequestOptions(), null, responseCallback);
        }

        /// <param name="responseCallback">The response callback.</param>
        public static void GetAssetBundle(string url, HttpResponseCompleteDelegate<HttpAssetBundleResponse> responseCallback)
        {
			// The bundle response loads the downloaded bytes into an AssetBundle and reports
			// failure when that load returns null or throws.
			HttpRequestHelper.SendRequest( url, BestHTTP.HTTPMethods.Get, new HttpRequestOptions(), null, responseCallback);
        }

        /// <param name="progressCallback">The progress callback.</param>
        /// <param name="responseCallback">The response callback.</param>
        public static void GetBytes(string url, HttpProgressDelegate progressCallback, HttpResponseCompleteDelegate<HttpBytesResponse> responseCallback)
        {
			// The only helper that forwards a progress callback; the others pass null.
			HttpRequestHelper.SendRequest( url, BestHTTP.HTTPMethods.Get, new HttpRequestOptions(), progressCallback, responseCallback);
        }

		/// <summary>
		/// HEAD fetches only headers; on success HttpHeaderResponse keeps them in headers, where
		/// GetLastModifiedDate can read them.
		/// </summary>
		public static void GetHeaders(string url, HttpResponseCompleteDelegate<HttpHeaderResponse> responseCallback)
		{
			HttpRequestHelper.SendRequest ( url, BestHTTP.HTTPMethods.Head, new HttpRequestOptions(), null, responseCallback);
		}
    }
}
