/*
 * Holds a server reply or a locally built result as a success flag, message text, error, headers
 * and parsed JSON data. The BestHTTP constructor marks a response as failed whenever the body does
 * not parse into a JSON object, even if the HTTP status was a success.
 */
using System;
using System.Collections.Generic;
using TinyJSON;
namespace Jalnodor.Libraries.DarkMatter
{

  public class Response {

    public string message = string.Empty;
    public DarkMatterError error;
    public bool success = true;
    public Dictionary<string, List<string>> headers;
    public ProxyObject data;


    public Response() {
      this.success = true;
    }

    public Response(string message) {
      this.message = message;
    }
    /// <summary>
    /// With a null response, success stays true, data stays null and no error is set.
    /// </summary>
    public Response(BestHTTP.HTTPResponse response) {
      if (response != null) {
        this.success = response.IsSuccess;
        this.headers = response.Headers;

        if (!String.IsNullOrEmpty(response.DataAsText)){
          // JSON that is not an object, such as an array, becomes null through the as cast and is
          // treated as invalid below.
          this.data = JSON.Load(response.DataAsText) as ProxyObject;
        }

        // message keeps the raw body text even when parsing fails.
        this.message = response.DataAsText;

        if (this.data == null) {
          this.success = false;
          this.error = new DarkMatterError((int)DarkMatterErrorCode.InvalidJSONResponse, "The response JSON from the server was either null or invalid.");
        }
      }
    }

    public Response(Dictionary<string, object> data) {
      this.success = true;
      this.message = string.Empty;
      this.error = null;
      this.headers = null;
      if (data != null){
        // Round-trips the dictionary through a JSON string to turn it into a ProxyObject.
        this.data = JSON.Load(JSON.Dump(data)) as ProxyObject;
      }else{
        this.data = null;
      }

    }

    public Response(bool success, string message, DarkMatterError error, Dictionary<string, List<string>> headers, ProxyObject data) {
      this.success = success;
      this.message = message;
      this.error = error;
      this.headers = headers;
      this.data = data;
    }

  }
}
