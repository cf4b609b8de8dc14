/*
 * Builds analytics event records: CreateEvent fills a new instance's private fields from device
 * and game data and from static session state, and GetUserData and ToString read those fields
 * back. The static part keeps a session length, a time in game and a server-to-device clock
 * offset, each mirrored into PlayerPrefs as whole seconds. CreateEvent reads the session ID,
 * country code and offset that InitializeProperties sets, so calling InitializeProperties first
 * avoids null or zero values. UpdateTimeSpans then adds each frame's Time.deltaTime to the
 * counters.
 */
using System;
using System.Collections.Generic;
using TinyJSON;
using UnityEngine;
using System.Text;
using Jalnodor.Libraries.DarkMatter.Nucleus;
using TimeProvider = Jalnodor.Libraries.DarkMatter.Nucleus.TimeProvider;

namespace Jalnodor.Libraries.DarkMatter.Analytics
{
	public class EventProperties
	{
		public EventProperties() {}

		public string JalnodorID
		{
			get { return mid; }
			set { mid = value; }
		}

		public string Name
		{
			get { return n; }
		}

		/// <summary>
		/// Stores the array reference as given; cp appears in ToString output but not in
		/// GetUserData.
		/// </summary>
		public void setCustomParameters(string[] p) {
			cp = p;
		}

		public string Timestamp {
			get { return ts; }
			set { ts = value; }
		}

		public override string ToString()
		{
			StringBuilder result = new StringBuilder ("[EventProperties: ");
			// Dumps private fields rather than properties and leaves out null ones, so each field
			// shows under its own short name.
			result.Append (TinyJSON.JSON.Dump(this, EncoderOptions.NoAttributes | EncoderOptions.HideNulls | 
			                                  EncoderOptions.DisableProperties |
			                                  EncoderOptions.EncodePrivateFields));
			result.Append ("]");
			return result.ToString ();
		}

		/// <summary>
		/// Holds only the user and device fields; ts, tig, n, st1 to st3, v and cp are left out.
		/// </summary>
		public Dictionary<string, object> GetUserData()
		{
			return new Dictionary<string, object>
			{
				{"mid", mid},
				{"rid", rid},
				{"api", api},
				{"pid", pid},
				{"did", did},
				{"os", os},
				{"d", d},
				{"a", a},
				{"ver", ver},
				{"c", c},
				{"lg", lg},
				{"ab", ab},
				{"uid", uid},
				{"sid", sid},
				{"tz", tz},
				{"ut", ut}
			};
		}

		/// <summary>
		/// Each call copies the static state as it is at that moment, so a later change to
		/// sessionID or abGroup does not alter events already built.
		/// </summary>
		public static EventProperties CreateEvent(string name, string cat, string subcat, string subsubcat, string value)
		{
			EventProperties result = new EventProperties();

			result.mid = DarkMatter.Instance.jalnodorID;
			result.rid = Manifest.Instance.revisionID;
			result.api = "DarkMatter::4.2.0.0";
			result.pid = getCurrentPlatformID();
			result.did = DarkMatter.Instance.deviceID;
			result.os = getDeviceOS();
			result.d = getDeviceString();
			result.a = DarkMatter.Instance.gameID;
			result.ver = DarkMatter.Instance.gameVersion;
			result.c = countyCode;
			result.lg = getLanguage();
			result.ab = abGroup;
			result.uid = DarkMatter.Instance.userID;
			result.sid = sessionID;
			result.tz = getTimeZone();
			result.ts = getServerRelativeTimestamp();
			result.tig = getTimeInGame();
			result.n = name;
			result.st1 = cat;
			result.st2 = subcat;
			result.st3 = subsubcat;
			result.v = value;

			// ut stays null when the server list is null, so ToString omits it; otherwise the list
			// is copied element by element, so later changes to it are not seen here.
			var userTypes = Usertypes.Instance.userTypesServer;
			if( userTypes != null )
			{
				result.ut = new string[userTypes.Count];
				for (var i = 0; i < userTypes.Count; i++) {
					result.ut [i] = userTypes [i];
				}
			}

			return result;
		}

		public static void InitializeProperties()
		{
			countyCode = NativeUtilities.GetCounrtyCode();
			sessionLength = TimeSpan.Zero;

			// The current key takes priority; if only the older key exists, its value is loaded
			// and written under the current key, so later launches read the new key.
			if( PlayerPrefs.HasKey(PREFSKEY_TIME_IN_GAME) )
			{
				timeInGame = TimeSpan.FromSeconds(PlayerPrefs.GetInt(PREFSKEY_TIME_IN_GAME));
			}
			else if( PlayerPrefs.HasKey(PREFSKEY_TIME_IN_GAME_DEPRICATED) )
			{
				timeInGame = TimeSpan.FromSeconds(PlayerPrefs.GetInt(PREFSKEY_TIME_IN_GAME_DEPRICATED));
				PlayerPrefs.SetInt(PREFSKEY_TIME_IN_GAME, (int) timeInGame.TotalSeconds);
			}
			else
			{
				timeInGame = TimeSpan.Zero;
			}

			// Every call starts a new session ID.
			sessionID = Guid.NewGuid().ToString();

			// The offset is stored in whole seconds, so setTimeDifference with 1.7 s is reloaded
			// here as 1 s.
			if( PlayerPrefs.HasKey(PREFSKEY_TIME_DIFF) )
			{
				serverToDeviceTimeDifference = TimeSpan.FromSeconds(PlayerPrefs.GetInt(PREFSKEY_TIME_DIFF));
			}
			else
			{
				serverToDeviceTimeDifference = TimeSpan.Zero;
			}
		}
		
		/// <summary>
		/// Meant to run once per frame. Session length grows only while its PlayerPrefs key exists,
		/// so after DeleteSessionLength it stops until ResetSessionLength writes the key again;
		/// time in game always grows.
		/// </summary>
		public static void UpdateTimeSpans() {
			var deltaTimeSpan = TimeSpan.FromSeconds(Time.deltaTime);
			if( PlayerPrefs.HasKey(PREFSKEY_SESSION_LENGTH) ) {
				sessionLength = sessionLength.Add(deltaTimeSpan);
				PlayerPrefs.SetInt(PREFSKEY_SESSION_LENGTH, (int) sessionLength.TotalSeconds);
			}
			
			timeInGame    = timeInGame.Add(deltaTimeSpan);
			// Saved truncated, so 12.9 s is stored as 12, while the in-memory TimeSpan keeps the
			// fraction.
			PlayerPrefs.SetInt(PREFSKEY_TIME_IN_GAME, (int) timeInGame.TotalSeconds);
		}

		public static void ResetSessionLength()
		{
			sessionLength = TimeSpan.Zero;
			PlayerPrefs.SetInt(PREFSKEY_SESSION_LENGTH,(int) sessionLength.TotalSeconds);
		}

		public static void DeleteSessionLength()
		{
			PlayerPrefs.DeleteKey(PREFSKEY_SESSION_LENGTH);
		}

		public static void setTimeDifference(TimeSpan newDiff)
		{
			serverToDeviceTimeDifference = newDiff;
			PlayerPrefs.SetInt(PREFSKEY_TIME_DIFF, (int) serverToDeviceTimeDifference.TotalSeconds);
		}

		public static TimeSpan getTimeDifference()
		{
			return serverToDeviceTimeDifference;
		}

		//
		//Static Parameter Methods
		//

		/// <summary>
		/// The current platform codes we are looking fore are:
		/// 0 = iOS
		/// 1 = Android
		/// 99 = Editor
		/// 100 = iOS Simulator
		/// 101 = Android Simulator (Actually returns as different platform IDs if not installed as 100% clean install)
		/// </summary>
		/// <returns>The current platform I.</returns>
		private static string getCurrentPlatformID()
		{
			// Any platform other than the iPhone player or Android keeps 99.
			string result = 99.ToString();
			if( Application.platform == RuntimePlatform.IPhonePlayer )
			{
				if( NativeUtilities.IsSimulator() )
				{
					result = 100.ToString();
				}
				else
				{
					result = 0.ToString ();
				}
			}
			else if( Application.platform == RuntimePlatform.Android )
			{
				if( NativeUtilities.IsSimulator() )
				{
					result = 101.ToString();
				}
				else
				{
					// An Android device that is not a simulator reports
					// DarkMatter.Instance.platformID rather than a fixed number.
					result = DarkMatter.Instance.platformID;
				}
			}

			return result;
		}


		//
		//Event Properties Helpers
		//
		private static string getDeviceOS()
		{
			return SystemInfo.operatingSystem;
		}

		private static string getDeviceString()
		{
			return SystemInfo.deviceModel;
		}

		private static string getCountryCode()
		{
			return countyCode;
		}

		private static string getLanguage()
		{
			return Application.systemLanguage.ToString();
		}

		private static string getTimeInGame()
		{
			// Truncates to whole seconds, so 75.6 s gives "75".
			return ((int)timeInGame.TotalSeconds).ToString();
		}

		private static string getTimeZone()
		{
			// The "zzz" format gives the local UTC offset with sign, hours and minutes, such as
			// "+02:00".
			return DateTime.Now.ToString("zzz");
		}

		private static string getServerRelativeTimestamp()
		{
			// The stored offset is added to device UTC before conversion, so with an offset of +30
			// s a device clock at T reports T+30 s.
			return TimeProvider.Current.UtcNow.Add(serverToDeviceTimeDifference).ToUTCUnixTimestamp().ToString();
		}

		// Static Parameters
		public static string countyCode;
		public static string abGroup;
		public static string sessionID;
		public static TimeSpan sessionLength;
		public static TimeSpan timeInGame;
		/// <summary>
		/// Changed only by InitializeProperties and setTimeDifference.
		/// </summary>
		private static TimeSpan serverToDeviceTimeDifference;

		public const string PREFSKEY_FIRSTLAUNCH_DEPRICATED = "Jalnodor.Libraries.Magic.Analytics.FirstLaunch";
		public const string PREFSKEY_TIME_IN_GAME_DEPRICATED = "Jalnodor.Libraries.Magic.Analytics.TimeInGame";

		public const string PREFSKEY_FIRSTLAUNCH = "Jalnodor.Libraries.DarkMatter.Analytics.FirstLaunch";
		public const string PREFSKEY_TIME_IN_GAME = "Jalnodor.Libraries.DarkMatter.Analytics.TimeInGame";
		public const string PREFSKEY_SESSION_LENGTH = "Jalnodor.Libraries.DarkMatter.Analytics.SessionLength";
		public const string PREFSKEY_TIME_DIFF = "Jalnodor.Libraries.DarkMatter.Analytics.TimeDiff";

		/// <summary>
		/// Per-event values filled by CreateEvent; from outside, mid and ts can be set through
		/// properties, n can only be read, and cp is set through setCustomParameters.
		/// </summary>
		private string mid;
		private string rid;
		private string api;
		private string pid;
		private string did;
		private string os;
		private string d;
		private string a;
		private string ver;
		private string c;
		private string lg;
		private string ab;
		private string uid;
		private string sid;
		private string tz;
		private string ts;
		private string tig;
		private string n;
		private string st1;
		private string st2;
		private string st3;
		private string v;
		private string[] ut;
		private string[] cp;
	}
}
