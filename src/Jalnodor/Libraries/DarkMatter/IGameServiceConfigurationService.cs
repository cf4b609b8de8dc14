/*
 * Contract that holds named game service configurations, one of them active, and resolves endpoint
 * paths by key, optionally with extra string parameters. The add and set methods report success as
 * a bool.
 */
using System.Collections.Generic;

namespace Jalnodor.Libraries.DarkMatter
{
    public interface IGameServiceConfigurationService
    {
        GameServiceConfiguration getActiveConfiguration();
        bool setActiveConfiguration(string key);
        bool addConfiguration(string key, GameServiceConfiguration config);
        string getEndpointPath(string key);
        string getEndpointPath(string key, params string[] list);
        bool addEndpoint(string key, string endpoint);
        bool addEndpoint(string key, Endpoint endpoint);

        string activeConfigKey { get; }
        Dictionary<string, GameServiceConfiguration> allConfigurations { get; }
    }
}
