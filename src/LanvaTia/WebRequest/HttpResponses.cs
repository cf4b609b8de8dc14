using BestHTTP;
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Globalization;

namespace LanvaTia.WebRequest
{
	public abstract class AbstractHttpResponse {

        /// <summary>
		/// Gets a value indicating whether this instance is successful.
		/// </summary>
		/// <value><c>true</c> if success; otherwise, <c>false</c>.</value>
		public bool success { get; protected set; }
        
		/// <summary>
		/// Gets the status code.
		/// </summary>
		/// <value>The status code.</value>
		public int statusCode { get; protected set; }
        
		/// <summary>
		/// Gets the error message.
		/// </summary>
		/// <value>The error message.</value>
		public string errorMessage { get; protected set; }

		/// <summary>
		/// Gets the headers.
		/// </summary>
		/// <value>The headers.</value>
		public Dictionary<string, List<string>> headers { get; protected set; }

		/// <summary>
		/// Validates the response.
		/// </summary>
		/// <param name="response">Response.</param>

        public virtual void ValidateResponse( HTTPResponse response)
        {
			// A null response means the request gave no response, reported as a timeout.
			if (response != null)
            {
                success = response.IsSuccess;
                if (!success)
                {
                    // Status code and message are stored only on failure; on success statusCode
                    // stays 0.
                    statusCode = response.StatusCode;
                    errorMessage = response.Message;
                }
                else
                {
					// Store headers when response is successful
					headers = new Dictionary<string, List<string>>(response.Headers);
					// Headers are stored before this hook, so a subclass can read them and may
					// still set success back to false.
					OnResponseValidated(response);
				}
            }
            else
            {
                success = false;
                errorMessage = "Request timed out";
            }
        }

        /// <summary>
        /// Called when [response validated].
        /// </summary>
        /// <param name="response">Response.</param>
        public abstract void OnResponseValidated( HTTPResponse response);
	}

    public class HttpTextResponse : AbstractHttpResponse
    {
		/// <summary>
		/// Gets the text.
		/// </summary>
		/// <value>The text.</value>
		public string text { get; private set; }

        public override void OnResponseValidated( HTTPResponse response)
        {
            this.text = response.DataAsText;
        }
    }

    public class HttpAssetBundleResponse : AbstractHttpResponse
    {
		/// <summary>
		/// Gets the bundle.
		/// </summary>
		/// <value>The bundle.</value>
		public AssetBundle bundle { get; private set; }

        public override void OnResponseValidated( HTTPResponse response)
        {
            try
            {
                // A load failure that throws is turned into a failed response rather than passed
                // to the caller.
                bundle = AssetBundle.LoadFromMemory(response.Data);
                if (bundle == null)
                {
                    success = false;
                    errorMessage = "Failed to load asset bundle";
                }
            }
            catch (Exception exception)
            {
                success = false;
                errorMessage = exception.Message;
            }
        }
    }

	public class HttpBytesResponse : AbstractHttpResponse
	{
		public byte[] bytes { get; private set; }

		public override void OnResponseValidated (HTTPResponse response)
		{
			bytes = response.Data;
		}
	}

	public class HttpHeaderResponse : AbstractHttpResponse
	{
		public override void OnResponseValidated (HTTPResponse response)
		{
		}
	}

	public static class HttpResponseExtensions
	{
        /// <summary>
        /// Lowercase key; a header lookup that differs in case finds nothing.
        /// </summary>
        private const string LAST_MODIFIED_KEY = "last-modified";
        
		/// <summary>
		/// Gets the last-modified date of the remote resource that was accessed
		/// </summary>
		/// <returns>The last modified date.</returns>
		/// <param name="response">Response.</param>
        public static DateTime? GetLastModifiedDate( this AbstractHttpResponse response)
        {
			// Only successful responses carry headers, so failures always return null here.
			if (response.success && response.headers != null && response.headers.ContainsKey( LAST_MODIFIED_KEY) && response.headers[LAST_MODIFIED_KEY].Count > 0)
            {
				// Expects the RFC 1123 format; any other format throws FormatException, not null.
				return System.DateTime.ParseExact(response.headers[LAST_MODIFIED_KEY][0], "ddd, dd MMM yyyy HH:mm:ss 'GMT'", System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat, System.Globalization.DateTimeStyles.AdjustToUniversal);
            }

			return null;
        }
	}
}
