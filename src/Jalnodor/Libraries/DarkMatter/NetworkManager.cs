/*
 * Sends HTTP requests through BestHTTP one at a time, in the order Send receives them. Send wraps
 * each request with a new promise and default Options in a RequestQueueObject and appends it to a
 * shared list. processQueue starts the head entry only when nothing is in flight.
 * OnRequestResponse then settles that entry's promise, removes it and starts the next one. A
 * failure whose status DarkMatterError.shouldRetry accepts is resent after the delays parsed from
 * retriesString, and the entry keeps its place at the head of the list during the wait.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BestHTTP;
using TinyJSON;
using RSG;

namespace Jalnodor.Libraries.DarkMatter
{
  public class NetworkManager : INetworkManager
  {
    private static NetworkManager _instance;
    /// <summary>
    /// The single instance is created on first access, and Initialize runs then, so proxy and retry
    /// settings are read only once.
    /// </summary>
    public static INetworkManager Instance {
      get {
        if (_instance == null) {
          _instance = new NetworkManager();
          _instance.Initialize();
        }
        return _instance;
      }
      }

      List<RequestQueueObject> requestQueue = new List<RequestQueueObject>();


      public void Initialize() {
        var proxy = NativeUtilities.GetDeviceProxyUri();
        if (!String.IsNullOrEmpty(proxy)) {
          // HTTPManager.Proxy is BestHTTP's global default, so the proxy applies to every BestHTTP
          // request, not only to this manager's.
          HTTPManager.Proxy = new HTTPProxy(new Uri(proxy), null, true);
        }

        // Strips the brackets and splits on commas, so "[0.1, 1.0, 3.0]" gives the delays 0.1, 1.0
        // and 3.0 seconds. float.Parse accepts the leading spaces, and the invariant culture keeps
        // the dot as the decimal separator.
        retriesString = retriesString.TrimStart(new char[]{'['});
        retriesString = retriesString.TrimEnd(new char[]{']'});

        string[] values = retriesString.Split(new char[]{','});
        foreach (string v in values){
          retries.Add(float.Parse(v, System.Globalization.CultureInfo.InvariantCulture));
        }
      }
      /// <summary>
      /// Set when a request is sent and cleared in its callback, so processQueue never starts a
      /// second request while one is in flight.
      /// </summary>
      bool isProcessing = false;
      string retriesString = "[0.1, 1.0, 3.0]";
      /// <summary>
      /// retries[n] is the wait in seconds before retry n, and the list's length caps the retries
      /// for each request.
      /// </summary>
      List<float> retries = new List<float>();
      public Promise<Response> Send(IRequest request){
        RequestQueueObject requestObj = new RequestQueueObject();
        requestObj.promise = new Promise<Response>();
        requestObj.options = new Options();
        requestObj.request = request;

        requestQueue.Add(requestObj);

        // Only a queue that was empty before this add needs a start. Otherwise the entry waits
        // until the callback chain reaches it.
        if (requestQueue.Count == 1) {
          processQueue();
        }

        return requestObj.promise;
      }

      private void processQueue(){
        if (requestQueue.Count > 0 && !isProcessing) {
          isProcessing = true;
          RequestQueueObject queueObject = requestQueue[0];
          // The head entry stays in the list while its request is in flight, because
          // OnRequestResponse reads it back from index 0.
          HTTPRequest httpRequest = new HTTPRequest(queueObject.request.url, queueObject.request.type, OnRequestResponse);
            Dictionary<string,string> headers = new Dictionary<string,string>(queueObject.request.headers);
            // The key check ignores case, so a content-type header set by the caller in any
            // capitalisation is kept. The default is added to a copy, not the caller's dictionary.
            if(!System.Linq.Enumerable.Any(headers.Keys, k => String.Equals(k, "content-type", StringComparison.OrdinalIgnoreCase))){
                headers.Add("content-type","application/json");
            }
            foreach(KeyValuePair<string,string> item in headers){
                httpRequest.AddHeader(item.Key,item.Value);
            }
            // Only POST sends a body; for other methods rawBody is not attached even if a body is
            // set.
            if(queueObject.request.type == HTTPMethods.Post){
                httpRequest.RawData = queueObject.request.rawBody;
            }
          // With default Options this gives a 60-second timeout.
          httpRequest.Timeout = TimeSpan.FromSeconds(queueObject.options.timeoutLength);
          httpRequest.Send();
        }
      }



      void OnRequestResponse (BestHTTP.HTTPRequest request, BestHTTP.HTTPResponse response){
        // Cleared first so that the processQueue calls below can start the next entry.
        isProcessing = false;

        RequestQueueObject processObject = requestQueue[0];

        if(response != null && response.IsSuccess){
          requestQueue.RemoveAt(0);
          processObject.promise.Resolve(new Response(response));
          processQueue();
        }else if (response != null && DarkMatterError.shouldRetry(response.StatusCode)){
          if(processObject.retryCount < retries.Count){
            // The entry stays at the head during the delay, so requests sent meanwhile queue
            // behind it. The coroutine later calls processQueue, which proceeds because
            // isProcessing is already false.
            CoroutineRunner.RunCoroutine(DelayPerformRequest(processObject));
          } else {
            requestQueue.RemoveAt(0);
            processObject.promise.Reject(new DarkMatterError(response));
            processQueue();
          }
        }else {
          // A null response or a status that shouldRetry refuses rejects at once, with no retry.
          requestQueue.RemoveAt(0);
          processObject.promise.Reject(new DarkMatterError(response));
          processQueue();
        }
      }

      private void dropAllRequestsOfType(RequestQueueObject processObject, HTTPResponse response){
        LogService.Log("Dropping all requests destined for: "+processObject.request.url.Host);
        List<RequestQueueObject> toRemove = new List<RequestQueueObject>();

        foreach (RequestQueueObject request in requestQueue){
          if(request.request.url.Host == processObject.request.url.Host){
            request.promise.Reject(new DarkMatterError(response));
            toRemove.Add(request);
          }
        }

        requestQueue.RemoveAll(x => toRemove.Contains(x));
      }

      /// <summary>
      /// Waits the delay for the current retryCount before incrementing it, so the first retry uses
      /// retries[0].
      /// </summary>
      private IEnumerator DelayPerformRequest(RequestQueueObject processObject) {
        yield return new WaitForSeconds(retries[processObject.retryCount]);
        processObject.retryCount++;
        processQueue();
      }


      void OnRequestProgress (HTTPRequest originalRequest, int downloaded, int downloadLength){
        Console.WriteLine (downloaded);
      }
    }

  }
