/*
 * Describes one HTTP call as a method, a URI, a JSON body and headers, and sends it through an
 * INetworkManager that defaults to NetworkManager.Instance. send passes the request to the manager
 * and relays the outcome through a new promise. The manager reads url, type, headers and rawBody
 * only when the request reaches the head of its queue, so changes made before then still take
 * effect.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using BestHTTP;
using TinyJSON;
using RSG;
using System.Text;


namespace Jalnodor.Libraries.DarkMatter
{
  public class Request : IRequest {

    INetworkManager networkManager;

    public Uri url { get; set; }
    public HTTPMethods type { get; set; }
    public Dictionary<string, object> body { get; set; }

    /// <summary>
    /// The body is serialised with TinyJSON and encoded as ASCII on every read, so any non-ASCII
    /// character becomes '?'.
    /// </summary>
    public byte[] rawBody {
      get {
        return Encoding.ASCII.GetBytes(JSON.Dump(body));
      }
    }

    public Dictionary<string, string> headers { get; set; }


    public Request(HTTPMethods type, Uri url, Dictionary<string, object> body) : this(type, url, body, NetworkManager.Instance) {}

    public Request(HTTPMethods type, Uri url, Dictionary<string, object> body, INetworkManager manager) {
      this.type = type;
      this.url = url;
      this.body = body;
      this.headers = new Dictionary<string, string>();

      // A null manager falls back to the shared singleton, the same one the three-argument
      // constructor passes.
      if (manager != null) {
        networkManager = manager;
      }else{
        networkManager = NetworkManager.Instance;
      }

    }


    public IPromise<Response> send() {
      var requestPromise = new Promise<Response>();
      // Resolves with the server reply, so its data and headers are passed
      // to the caller.
      networkManager.Send(this).Then(response => {
        requestPromise.Resolve(response);
      }).Catch(error => {
        requestPromise.Reject(error);
      });
      return requestPromise;
    }


  }
}
