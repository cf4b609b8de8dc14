/*
 * Stores named game service configurations, which one is active, and a table of endpoint paths by
 * name. GameService builds one holding only its default config, and TinyJSON decodes another from
 * the manifest to replace it. Both the constructor and afterDecode call validateDefaultEndpoints,
 * so identify, login and updatePushToken paths always exist. Endpoint paths may contain numbered
 * placeholders that the params overload of getEndpointPath fills in.
 */
using System.Collections.Generic;
using System;
using TinyJSON;

namespace Jalnodor.Libraries.DarkMatter
{
    public class GameServiceConfigurationService : IGameServiceConfigurationService
    {
        /// <summary>
        /// Set only through setActiveConfiguration or by decoding; it must name an entry in
        /// configurations for getActiveConfiguration to return one.
        /// </summary>
        public string activeConfigurationKey;
        public Dictionary<string, GameServiceConfiguration> configurations;
        /// <summary>
        /// Maps names to endpoints whose path may hold {0}-style placeholders.
        /// </summary>
        public Dictionary<string, Endpoint> endpoints;

        public GameServiceConfigurationService()
        {
            configurations = new Dictionary<string, GameServiceConfiguration>();
            endpoints = new Dictionary<string, Endpoint>();
            
            validateDefaultEndpoints();
        }

        /// <summary>
        /// A decoded manifest may omit or blank some endpoints; this fills in the defaults while
        /// keeping any non-empty paths from the server.
        /// </summary>
        [AfterDecode]
        public void afterDecode()
        {
            validateDefaultEndpoints();
        }
        
        public string activeConfigKey
        {
            get
            {
                return activeConfigurationKey;
            }

        }
        
        /// <summary>
        /// Logs and returns null when no key is set or the key names no stored configuration.
        /// </summary>
        public GameServiceConfiguration getActiveConfiguration()
        {
            if (!string.IsNullOrEmpty(activeConfigurationKey) &&
                configurations != null &&
                configurations.ContainsKey(activeConfigurationKey))
            {
                return configurations[activeConfigurationKey];
            }
            else
            {
                LogService.LogError("GameServiceConfigurationService::getActiveConfiguration - no active configuration found.");
                return null;
            }
        }
        
        /// <summary>
        /// Only keys already added can become active; the previous key stays on failure.
        /// </summary>
        public bool setActiveConfiguration(string key)
        {
            var success = false;

            if (!string.IsNullOrEmpty(key))
            {
                if (configurations != null && configurations.ContainsKey(key))
                {
                    activeConfigurationKey = key;
                    success = true;
                }
                else
                {
                    LogService.LogError("GameServiceConfigurationService::setActiveConfiguration - unable to set configuration " + key);
                }
    
            }
            else
            {
                LogService.LogError("GameServiceConfigurationService::setActiveConfiguration - null or empty configuration key.");
            }
            
            return success;
        }

        /// <summary>
        /// Invalid configurations and duplicate keys are refused; an existing entry is never
        /// overwritten.
        /// </summary>
        public bool addConfiguration(string key, GameServiceConfiguration config)
        {
            var success = false;

            if (!string.IsNullOrEmpty(key) && config != null && config.isValid())
            {
                if (!configurations.ContainsKey(key))
                {
                    configurations.Add(key, config);
                    success = true;
                }
                else
                {
                    LogService.LogError("GameServiceConfigurationService::addConfiguration - There is already a configuration for key " + key);
                }
            }
            else
            {
                LogService.LogError("GameServiceConfigurationService::addConfiguration - The key or configuration is invalid.");
            }
            
            return success;
        }

        /// <summary>
        /// Like addConfiguration, this never replaces an existing endpoint.
        /// </summary>
        public bool addEndpoint(string key, Endpoint endpoint)
        {
            var success = false;

            if (!string.IsNullOrEmpty(key) && endpoint != null)
            {
                if (!endpoints.ContainsKey(key))
                {
                    endpoints.Add(key, endpoint);
                    success = true;
                }
                else
                {
                    LogService.LogError("GameServiceConfigurationService::addEndpoint - There is already an endpoint for key " + key);
                }
            }
            else
            {
                LogService.LogError("GameServiceConfigurationService::addEndpoint - The key or endpoint is invalid.");
            }

            return success;
        }

        public bool addEndpoint(string key, string endpoint)
        {
            return addEndpoint(key, new Endpoint(endpoint));
        }

        /// <summary>
        /// Returns the raw path, placeholders included, or null after logging when the key is empty
        /// or unknown.
        /// </summary>
        public string getEndpointPath(string key)
        {
            if (!string.IsNullOrEmpty(key))
            {
                if (endpoints.ContainsKey(key))
                {
                    return endpoints[key].path;
                }
                else
                {
                    LogService.LogError("GameServiceConfigurationService::getEndpointPath - No endpoint found for key " + key);
                }
            }
            else
            {
                LogService.LogError("GameServiceConfigurationService::getEndpointPath - The requested key is null or empty.");
            }

            return null;
        }

        /// <summary>
        /// Fills the endpoint's placeholders with the given values, returning null if the path is
        /// unknown or the argument count does not match.
        /// </summary>
        public string getEndpointPath(string key, params string[] list)
        {
            var ep = getEndpointPath(key);

            if (string.IsNullOrEmpty(ep))
            {
                return null;
            }
            
            // Calculate the number of parameters needed for the endpoint.
            var count = ep.Split('{').Length - 1;
            
            // Verify that the right number of parameters have been passed.
            if (list.Length != count)
            {
                // The count is the number of '{' characters. For
                // "/notifications/{0}/{1}/token/update", Split gives three pieces, so exactly two
                // values are required.
                LogService.LogError("GameServiceConfigurationService::getEndpointPath - Invalid parameter count " + count + " for endpoint " + ep);
                return null;
            }
            
            try {
                // string.Format puts list[0] at {0} and list[1] at {1}; a malformed placeholder
                // throws FormatException, which is caught below.
                return string.Format(ep, list);    
            }
            catch (FormatException fe) {
                LogService.LogError("GameServiceConfigurationService::getEndpointPath - Format error key: " + key + " ep:" + ep + " msg:" + fe.Message);
                return null;
            }
        }
        
        private void validateDefaultEndpoints()
        {
            // Unfortunately we have to hard wire these in because they need to persist if no
            // service configurations are initialized (fallback). The alternative would be to
            // store these in Unity but this would have the potential for devs to mismatch the
            // default endpoint configurations with configurations coming from the server.
            // Additionally, what if our endpoints move?
            validateDefaultEndpoint("identify", "/users/identify");
            validateDefaultEndpoint("login", "/users/login/facebook");
            // Needs two path values, supplied through the params overload of getEndpointPath.
            validateDefaultEndpoint("updatePushToken", "/notifications/{0}/{1}/token/update");
            
            // Currently updating push tokens don't require an actual user login other than an install.
            // This should change in the future but for now we only validate the global values such as
            // identify and login.
        }
        
        /// <summary>
        /// Adds the endpoint when missing and fills its path only when empty, so a non-empty server
        /// path always wins over the built-in one.
        /// </summary>
        private void validateDefaultEndpoint(string key, string url)
        {
            if (endpoints.ContainsKey(key))
            {
                if (string.IsNullOrEmpty(endpoints[key].path))
                {
                    endpoints[key].path = url;
                }
            }
            else
            {
                endpoints.Add(key, new Endpoint(url));
            }    
        }
        
        public Dictionary<string, GameServiceConfiguration> allConfigurations
        {
            get { return configurations; }
        }
    }
}
