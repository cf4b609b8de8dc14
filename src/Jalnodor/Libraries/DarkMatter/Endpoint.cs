/*
 * Holds a path string, which stays empty unless the constructor is given one.
 */
namespace Jalnodor.Libraries.DarkMatter
{
  public class Endpoint {
    internal string path = string.Empty;

    public Endpoint(){}

    public Endpoint(string path){
      this.path = path;
    }
  }
}
