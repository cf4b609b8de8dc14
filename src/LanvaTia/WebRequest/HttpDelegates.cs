/*
 * Callbacks for HTTP progress as a float and for completion with a typed response.
 */
namespace LanvaTia.WebRequest
{
    public delegate void HttpProgressDelegate(float progress);

    public delegate void HttpResponseCompleteDelegate<TResponse>(TResponse response) where TResponse : AbstractHttpResponse;
}
