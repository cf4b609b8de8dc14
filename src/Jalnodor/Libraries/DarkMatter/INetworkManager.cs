/*
 * Network contract: initialize, and send a request that returns a Response promise.
 */
using RSG;

namespace Jalnodor.Libraries.DarkMatter
{
    public interface INetworkManager
    {
        void Initialize();
        Promise<Response> Send(IRequest request);
    }
}
