/*
 * Reads device details from the Java class com.jalnodor.darkmatter.DarkMatterUnityPlugin through
 * static calls when running on Android. On any other platform, each method returns the value it
 * starts with. Every plugin call opens its own AndroidJavaClass inside a using block, so nothing
 * is cached between calls and each call pays the lookup again. NetworkManager.Initialize calls
 * GetDeviceProxyUri once to decide whether BestHTTP should go through a proxy.
 */
using UnityEngine;
using Jalnodor.Libraries.DarkMatter;
namespace Jalnodor.Libraries.DarkMatter
{
    public class NativeUtilities {
        public static string GetJalnodorID(){
            string mid = null;
              if (Application.platform == RuntimePlatform.IPhonePlayer) {
                }else if (Application.platform == RuntimePlatform.Android) {
                }
                return mid;
            }
            public static void SaveJalnodorID(string mid){
                if (Application.platform == RuntimePlatform.IPhonePlayer) {
                }else if (Application.platform == RuntimePlatform.Android) {
                }
            }

            public static string GetDeviceID(){
                // Off Android the result is "Unity " followed by the engine version, for example
                // "Unity " plus Application.unityVersion. On Android the plugin's string replaces
                // it.
                string deviceId = "Unity " + Application.unityVersion;

                if (Application.platform == RuntimePlatform.IPhonePlayer) {

                }else if (Application.platform == RuntimePlatform.Android) {
                    if(Application.platform == RuntimePlatform.Android){
                        // The using block disposes the Java class handle right after the single
                        // static call.
                        using (var plugin = new AndroidJavaClass("com.jalnodor.darkmatter.DarkMatterUnityPlugin"))
                        {
                          deviceId = plugin.CallStatic<string>("getDeviceID");
                        }
                    }
                }

                return deviceId;
            }

            public static string GetCounrtyCode(){
                // Off Android the fixed string "Jalnodor" is returned instead of a country code, so
                // callers cannot tell the two apart by format.
                string code = "Jalnodor";

                if (Application.platform == RuntimePlatform.IPhonePlayer) {

                }else if (Application.platform == RuntimePlatform.Android) {
                    if(Application.platform == RuntimePlatform.Android){
                        using (var plugin = new AndroidJavaClass("com.jalnodor.darkmatter.DarkMatterUnityPlugin"))
                        {
                          code = plugin.CallStatic<string>("getCountryCode");
                        }
                    }
                }

                return code;
            }

            public static bool IsSimulator(){
                // Starts as false, so every non-Android player reports that it is not a simulator.
                bool simulator = false;

                if (Application.platform == RuntimePlatform.IPhonePlayer) {

                }else if (Application.platform == RuntimePlatform.Android) {
                    if(Application.platform == RuntimePlatform.Android){
                        using (var plugin = new AndroidJavaClass("com.jalnodor.darkmatter.DarkMatterUnityPlugin"))
                        {
                          simulator = plugin.CallStatic<bool>("isSimulator");
                        }
                    }
                }

                return simulator;
            }

            public static string GetBundleVersion(){
                // Stays null off Android, so callers must handle a null version string.
                string bundleVersion = null;

                if (Application.platform == RuntimePlatform.IPhonePlayer) {
                }else if (Application.platform == RuntimePlatform.Android) {
                    using (var plugin = new AndroidJavaClass("com.jalnodor.darkmatter.DarkMatterUnityPlugin"))
                    {
                        bundleVersion = plugin.CallStatic<string>("getBundleVersion");
                    }
                }

                return bundleVersion;
            }

            public static string GetDeviceProxyUri(){
                // Stays null off Android. NetworkManager.Initialize treats null or empty as
                // meaning no proxy.
                string deviceProxyUri = null;

                if (Application.platform == RuntimePlatform.IPhonePlayer) {
                }else if (Application.platform == RuntimePlatform.Android) {
                    using (var plugin = new AndroidJavaClass("com.jalnodor.darkmatter.DarkMatterUnityPlugin"))
                    {
                        deviceProxyUri = plugin.CallStatic<string>("getDeviceProxyUri");
                    }
                }

                return deviceProxyUri;
            }
        }
    }
