/*
 * Immutable timeout and retry settings for a request: the connect timeout and total timeout in
 * seconds, and the maximum number of attempts, defaulting to 20, 60 and 1.
 */
namespace LanvaTia.WebRequest
{
    public class HttpRequestOptions
    {
        public int connectionTimeoutLength { get; private set; }
        public int timeoutLength { get; private set; }
        public int numberOfRetries { get; private set; }

        public HttpRequestOptions()
        {
            this.connectionTimeoutLength = 20;
            this.timeoutLength = 60;
            // Counts total attempts rather than extra retries, so 1 means the request is never
            // repeated.
            this.numberOfRetries = 1;
        }

        public HttpRequestOptions( int connectionTimeoutLength, int timeoutLength, int numberOfRetries)
        {
            this.timeoutLength = timeoutLength;
            this.connectionTimeoutLength = connectionTimeoutLength;
            this.numberOfRetries = numberOfRetries;
        }
    }
}
