/*
 * Pairs a pending request with its promise, its options and the number of retries already made.
 */
using RSG;
using UnityEngine;
using BestHTTP;
using TinyJSON;
namespace Jalnodor.Libraries.DarkMatter
{
  public class RequestQueueObject{
    public Promise<Response> promise;
    public IRequest request;
    public Options options;
    public int retryCount = 0;
    public RequestQueueObject(){}
  }

}
