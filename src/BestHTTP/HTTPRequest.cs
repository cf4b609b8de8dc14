using System;
using System.Collections.Generic;

#if NETFX_CORE
using Windows.Storage;
using Windows.Storage.Streams;
#endif

using BestHTTP.Extensions;
using BestHTTP.Authentication;
using BestHTTP.Cookies;
using BestHTTP.Forms;
using BestHTTP.Logger;

namespace BestHTTP
{
    #region Enums

    /// <summary>
    /// Supported http methods.
    /// </summary>
    public enum HTTPMethods : byte { Get, Head, Post, Put, Delete, Patch, Merge }

    /// <summary>
    /// Possible reasons why a request has to be sent again.
    /// </summary>
    internal enum RetryCauses
    {
        None,
        Reconnect,
        Authenticate,
        ProxyAuthenticate
    }

    #endregion

    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);
    public delegate void OnDownloadProgressDelegate(HTTPRequest originalRequest, int downloaded, int downloadLength);
    public delegate void OnUploadProgressDelegate(HTTPRequest originalRequest, long uploaded, long uploadLength);
    public delegate bool OnBeforeRedirectionDelegate(HTTPRequest originalRequest, HTTPResponse response, Uri redirectUri);
    public delegate void OnHeaderEnumerationDelegate(string header, List<string> values);
    public delegate void OnBeforeHeaderSendDelegate(HTTPRequest req);
}
