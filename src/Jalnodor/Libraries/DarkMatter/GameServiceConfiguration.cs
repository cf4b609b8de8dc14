/*
 * Holds one server setup: the url requests go to, plus the key and secret used to sign them.
 * Instances are built in code or decoded from JSON by TinyJSON, and both paths derive the parsed
 * base Uri from the url string. GameService compares instances to decide when the signing setup
 * changed.
 */
using System;
using TinyJSON;
using Jalnodor.Libraries.DarkMatter.Nucleus;
using UnityEngine;

namespace Jalnodor.Libraries.DarkMatter
{
    // An object that holds the configuration intended to determine the endpoint
    // the request is being sent to and determine the signature for DarkMatter API calls.
    public class GameServiceConfiguration
    {
        public string gameId = string.Empty;
        public string skuid = string.Empty;
        public string url = string.Empty;
        public string secret = string.Empty;
        public string key = string.Empty;
        /// <summary>
        /// Carried along from JSON; no method in this class reads it.
        /// </summary>
        public string[] retries;
        
        // Used internally to track the base url and authority/domain.
        [Exclude] 
        internal Uri baseUrl;

        /// <summary>
        /// TinyJSON fills the public fields after this, then calls afterDecode.
        /// </summary>
        public GameServiceConfiguration()
        {
            // Required constructor for decoding Tiny JSON
        }

        public GameServiceConfiguration(string gameId, string skuid, string url, string secret, string key, string[] retries)
        {
            this.gameId = gameId;
            this.skuid = skuid;
            this.url = url;
            // Parsed here because TinyJSON does not decode the excluded baseUrl field.
            this.setBaseUrl(this.url);
            this.secret = secret;
            this.key = key;
            this.retries = retries;
        }

        [AfterDecode]
        public void afterDecode()
        {
            setBaseUrl(url);
        }
        
        private void setBaseUrl(string newUrl)
        {
            if (!string.IsNullOrEmpty(newUrl))
            {
                // An empty url leaves baseUrl unset; a non-empty url that is not an absolute URI
                // makes the Uri constructor throw.
                this.baseUrl = new Uri(newUrl);
            }
        } 

        /// <summary>
        /// A null config never counts as a change.
        /// </summary>
        public bool isMajorConfigurationChange(GameServiceConfiguration config)
        {
            if (config != null)
            {
                return this.skuid != config.skuid || 
                       this.url != config.url || 
                       this.secret != config.secret || 
                       this.key != config.key;
            }
            
            return false;
        }
        
        /// <summary>
        /// Requires skuid, url, secret and key; gameId and retries are not checked.
        /// </summary>
        public bool isValid()
        {

            if (string.IsNullOrEmpty(skuid))
            {
                Debug.LogError("null skuid");
            }

            if (string.IsNullOrEmpty(skuid) ||
                string.IsNullOrEmpty(url) ||
                string.IsNullOrEmpty(secret) ||
                string.IsNullOrEmpty(key))
            {
                return false;
            }
            
            return true;
        }
    }
}
