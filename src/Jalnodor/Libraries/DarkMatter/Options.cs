/*
 * Holds timeout and retry settings for a queued request. The default constructor sets a connection
 * timeout of 20, an overall timeout of 60, which NetworkManager applies as seconds, and one retry.
 */
namespace Jalnodor.Libraries.DarkMatter
{
  public class Options {

    public int connectionTimeoutLength { get; private set ;}
    public int timeoutLength { get; private set ;}
    public int numberOfRetries { get; private set ;}

    public Options() {
      connectionTimeoutLength = 20;
      timeoutLength = 60;
      numberOfRetries = 1;
    }

    public Options(int connectionTimeoutLength,  int timeoutLength, int numberOfRetries){
      this.timeoutLength = timeoutLength;
      this.connectionTimeoutLength = connectionTimeoutLength;
      this.numberOfRetries = numberOfRetries;
    }

  }
}
