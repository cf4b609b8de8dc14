/*
 * HTTP request contract: URL, method, headers, and a body given as a dictionary or as raw bytes,
 * sent through a Response promise.
 */
using System;
using System.Collections.Generic;
using BestHTTP;
using RSG;

namespace Jalnodor.Libraries.DarkMatter
{
    public interface IRequest
    {
        Uri url { get; }
        HTTPMethods type { get; }
        Dictionary<string, object> body { get; }
        byte[] rawBody { get; }
        Dictionary<string, string> headers { get; }

        IPromise<Response> send();
    }
}
