/*
 * Starts Flurry analytics on Android by calling the static initializeFlurry method of a Java
 * plugin class with the given app key. The iPhone branch is empty, and other platforms do nothing.
 */
using System.Runtime.InteropServices;
using UnityEngine;
using BestHTTP;
using BestHTTP.Extensions;
using Jalnodor.Libraries.DarkMatter.Nucleus;
using TinyJSON;

namespace Jalnodor.Libraries.DarkMatter.Analytics
{
	public class FlurryUtilities
	{
		public FlurryUtilities()
		{
		}


		/// <summary>
		/// Initializes the flurry.
		/// </summary>
		/// <param name="flurryAppKey">Flurry app key.</param>
		public static void InitializeFlurry(string flurryAppKey)
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer) 
			{
			}
			else if (Application.platform == RuntimePlatform.Android) 
			{
				if( Application.platform == RuntimePlatform.Android )
				{
					// The using block disposes of the AndroidJavaClass handle as soon as the call
					// returns.
					using (AndroidJavaClass AnalyticsClass = new AndroidJavaClass ("com.jalnodor.darkmatter.analytics.AnalyticsUnityPlugin"))
					{
						AnalyticsClass.CallStatic("initializeFlurry", flurryAppKey);
					}
				}
			}
		}

		[DllImport ("__Internal")]
		private static extern void _Analytics_InitializeFlurry(string flurryAppKey);
	}
}
