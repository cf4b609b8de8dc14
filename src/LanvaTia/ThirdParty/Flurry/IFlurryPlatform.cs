/*
 * Analytics bridge for each platform, initialized with a key, that logs events either alone or
 * with string key-value parameters.
 */
using System.Collections.Generic; 

namespace LanvaTia.ThirdParty.Flurry
{
    public interface IFlurryPlatform
    {  
        void Init(string keyFlurry); 
        void LogEvent(string eventName);
        void LogEventParam(string eventName, Dictionary<string, string> eventData);
    }
}
