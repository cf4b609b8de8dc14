/*
 * Wraps one BestHTTP request with timeouts, progress reporting and retries that use exponential
 * backoff. Send starts an attempt only when none is in flight. OnRequestResponse then does one of
 * two things. Once the request succeeds or the retry limit is reached, it hands a new TResponse to
 * the callback. Otherwise it schedules ExponentialBackoff on the application coroutine scope,
 * which waits and calls Send again. m_InProgress and m_CurrentRetryCount carry the state between
 * these steps, so each instance runs a single request sequence.
 */
using System;
using System.Collections;
using UnityEngine;
using LanvaTia.App.Core;

namespace LanvaTia.WebRequest
{
    public class BestHttpWebRequest<TResponse> where TResponse : AbstractHttpResponse, new()
    {
        public event HttpProgressDelegate onHttpProgress;

        private string                          m_Url;
        private BestHTTP.HTTPMethods            m_Method;
        private HttpResponseCompleteDelegate<TResponse> m_Callback;
        private HttpRequestOptions              m_Options;
        private bool                            m_InProgress;

        private int                             m_CurrentRetryCount;

        private CoroutineManager                m_CoroutineManager;

        public BestHttpWebRequest(string url, BestHTTP.HTTPMethods method, HttpRequestOptions options, CoroutineManager coroutineManager, HttpResponseCompleteDelegate<TResponse> callback)
        {
            m_Url               = url;
            m_Method            = method;
            m_Options           = options;
            m_CoroutineManager  = coroutineManager;
            m_Callback          = callback;
            // Attempts are counted from 1. With numberOfRetries set to 1, the first failure
            // already reaches the limit and no retry happens.
            m_CurrentRetryCount = 1;
        }

        public void Send()
        {
            // Prevents overlapping attempts; the flag stays set through a backoff wait and is
            // cleared only by a final response or by ExponentialBackoff before it resends.
            if (!m_InProgress)
            {
                m_InProgress = true;
                Debug.Log(string.Format("<color=lightblue>[{0}/{1}] Start {2} - {3}</color>", m_CurrentRetryCount, m_Options.numberOfRetries, m_Method.ToString(), m_Url));
                BestHTTP.HTTPRequest request = new BestHTTP.HTTPRequest(new System.Uri(m_Url), m_Method, OnRequestResponse);
                // Both option values are seconds: with the defaults, connecting may take 20 s and
                // the whole request 60 s.
                request.ConnectTimeout = TimeSpan.FromSeconds(m_Options.connectionTimeoutLength);
                request.Timeout = TimeSpan.FromSeconds(m_Options.timeoutLength);
                request.OnProgress += OnRequestProgress;
                request.Send();
            }
        }

        /// <summary>
        /// Clears OnProgress, which drops every progress handler on the request, then disposes it;
        /// a null request is ignored.
        /// </summary>
        private void DisposeHttpRequest(BestHTTP.HTTPRequest request)
        {
            if (request != null)
            {
                request.OnProgress = null;
                request.Dispose();
                request = null;
            }
        }

        private void DisposeHttpResponse(BestHTTP.HTTPResponse response)
        {
            if (response != null)
            {
                response.Dispose();
                response = null;
            }
        }

        private void OnRequestProgress(BestHTTP.HTTPRequest originalRequest, int downloaded, int downloadLength)
        {
            // Reports a fraction from 0 to 1 when the total length is positive; nothing happens if
            // no listener is attached.
            if (onHttpProgress != null)
                onHttpProgress((float)downloaded / (float)downloadLength);
        }

        private void OnRequestResponse(BestHTTP.HTTPRequest request, BestHTTP.HTTPResponse response)
        {
            // The request finishes on success, or with any outcome once the attempt count reaches
            // numberOfRetries; a null response is logged as a timeout.
            if ((response != null && response.IsSuccess) || m_CurrentRetryCount >= m_Options.numberOfRetries)
            {
                if (response != null && response.IsSuccess)
                {
                    Debug.Log(string.Format("<color=lime>[{0}/{1}] Success {2} - {3}</color>", m_CurrentRetryCount, m_Options.numberOfRetries, m_Method.ToString(), m_Url));
                }
                else
                {
                    string message = response == null ? "timed out" : response.Message;
                    Debug.Log(string.Format("[{0}/{1}] Request failed [{2}], retry limit" +
                                            " exceeded {3} - {4}", m_CurrentRetryCount, m_Options.numberOfRetries, message, m_Method.ToString(), m_Url));
                }
                m_InProgress = false;
                // The callback runs before disposal, so ValidateResponse reads the BestHTTP
                // response while it is still live.
                SendResponse(response);
                DisposeHttpRequest(request);
                DisposeHttpResponse(response);
            }
            else
            {
                string message = response == null ? "timed out" : response.Message;
                Debug.LogError(string.Format("<color=red>[{0}/{1}] Request failed [{2}] {3} - {4}</color>", m_CurrentRetryCount, m_Options.numberOfRetries, message, m_Method.ToString(), m_Url));
                DisposeHttpRequest(request);
                DisposeHttpResponse(response);
                // The failed request and response are disposed before the backoff, and each retry
                // builds a fresh HTTPRequest in Send.
                m_CoroutineManager.RunCoroutine(ExponentialBackoff(), CoroutineScope.Application);
            }
        }

        private IEnumerator ExponentialBackoff()
        {
            // The delay is 2^n - 1 seconds for the attempt count n before it is incremented: 1 s
            // after the first failure, 3 s after the second, 7 s after the third.
            float backoff = Convert.ToSingle(Math.Pow(2, m_CurrentRetryCount) - 1);
            Debug.LogError(string.Format("[{0}/{1}] Retrying request in {2} seconds {3} - {4}", m_CurrentRetryCount, m_Options.numberOfRetries, backoff, m_Method.ToString(), m_Url));
            m_CurrentRetryCount++;
            yield return new YieldForSeconds(backoff);

            // Cleared only after the wait, so any Send call made during the backoff is ignored.
            m_InProgress = false;
            Send();
        }

        private void SendResponse(BestHTTP.HTTPResponse response)
        {
            // With no callback, no response object is built.
            if (m_Callback != null)
            {
                // The callback gets a fresh TResponse built from the raw response. A null response
                // is also passed in, and the base ValidateResponse marks it failed with a timeout
                // message.
                TResponse webServiceResponse = new TResponse();
                webServiceResponse.ValidateResponse(response);
                m_Callback(webServiceResponse);
            }
        }
    }
}
