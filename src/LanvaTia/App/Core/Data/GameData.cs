using System;
using System.Collections.Generic;
using System.IO;
using TinyJSON;

namespace LanvaTia.App.Core.Data
{
	/// <summary>
	/// The game's data store: one GlobalData, the current profile's ProfileData, a memory cache and
	/// the manifest prototypes. Saves are TinyJSON text encrypted with the crypto plugin, one file for
	/// the global data and one per profile under persistentDataPath/GameData. The active profile's
	/// name is kept in the global SlotProfileData ("default" when empty).
	/// </summary>
	public class GameData
	{
		private const string DEFAULT_PROFILE = "default";

		private const string SAVE_FOLDER = "GameData";
		private const string PROFILE_FOLDER = "Profiles";
		private const string GLOBAL_FILE = "global.sav";
		private const string SAVE_EXTENSION = ".sav";

		private readonly ICryptoPlugin _crypto;
		private readonly Dictionary<string, Variant> _prototypes = new Dictionary<string, Variant>();
		private readonly MemCache _memCached = new MemCache();

		private GlobalData _globalData;
		private ProfileData _profileData;
		// Set by PrepareSwitchProfile, or by deleting the current profile's save: the profile in
		// memory is no longer written until the next profile load.
		private bool _profileDetached;

		public event System.Action OnGlobalDataLoaded;
		public event System.Action OnProfileDataLoaded;
		public event System.Action OnDefaultDataCleared;
		public event System.Action OnPrepareSwitchProfileData;

		public GameData(ICryptoPlugin crypto)
		{
			_crypto = crypto;
		}

		public MemCache MemCached
		{
			get { return _memCached; }
		}

		public T GetGlobalData<T>()
		{
			return Global.GetData<T>();
		}

		public T GetProfileData<T>()
		{
			return Profile.GetData<T>();
		}

		public void SaveGlobalData()
		{
			if (_globalData != null)
				WriteSave(GlobalPath, _globalData);
		}

		public void SaveProfileData()
		{
			if (_profileData != null && !_profileDetached)
				WriteSave(ProfilePath(_profileData.name), _profileData);
		}

		/// <summary>
		/// Stores the manifest's top-level values as prototypes, keyed by section type name.
		/// </summary>
		public void AddPrototypeData(Dictionary<string, Variant> data)
		{
			if (data == null)
				return;
			foreach (KeyValuePair<string, Variant> pair in data)
			{
				_prototypes[pair.Key] = pair.Value;
			}
		}

		/// <summary>
		/// Drops the sections taken from the manifest so they are read again from the prototypes.
		/// </summary>
		public void ClearDefaultData()
		{
			if (_globalData != null)
				_globalData.ClearDefaultData();
			if (_profileData != null)
				_profileData.ClearDefaultData();
			Raise(OnDefaultDataCleared);
		}

		public List<string> GetProfileNames()
		{
			List<string> names = new List<string>();
			string folder = ProfileFolder;
			if (Directory.Exists(folder))
			{
				foreach (string file in Directory.GetFiles(folder, "*" + SAVE_EXTENSION))
				{
					names.Add(Uri.UnescapeDataString(Path.GetFileNameWithoutExtension(file)));
				}
			}
			names.Sort(StringComparer.Ordinal);
			return names;
		}

		public string GetCurrentProfileName()
		{
			return _profileData != null ? _profileData.name : ActiveProfileName();
		}

		/// <summary>
		/// Lets the systems save what they hold, saves the current profile, then stops saving it:
		/// the profile named in SlotProfileData is loaded at the next boot step.
		/// </summary>
		public void PrepareSwitchProfile()
		{
			Raise(OnPrepareSwitchProfileData);
			SaveProfileData();
			_profileDetached = true;
		}

		/// <summary>
		/// Reads a saved profile without making it current; null when there is no readable save.
		/// </summary>
		public ProfileData LoadProfileData(string name)
		{
			if (string.IsNullOrEmpty(name))
				return null;
			ProfileData profile = ReadSave<ProfileData>(ProfilePath(name));
			if (profile != null)
			{
				profile.name = name;
				profile.UsePrototypes(_prototypes);
			}
			return profile;
		}

		/// <summary>
		/// Writes a blank profile (a new player) under name, replacing any save of that name.
		/// </summary>
		public void CreateProfileData(string name)
		{
			WriteSave(ProfilePath(name), NewProfile(name));
		}

		/// <summary>
		/// Copies the save of profile source to profile destination. The current profile is saved
		/// first so the copy holds its latest state.
		/// </summary>
		public void CreateProfileDataFromSource(string source, string destination)
		{
			if (string.IsNullOrEmpty(destination) || source == destination)
				return;
			if (_profileData != null && !_profileDetached && _profileData.name == source)
				SaveProfileData();
			string from = string.IsNullOrEmpty(source) ? null : ProfilePath(source);
			if (from == null || !File.Exists(from))
			{
				UnityEngine.Debug.LogWarning("GameData: no profile '" + source + "' to copy, '" + destination + "' starts blank");
				CreateProfileData(destination);
				return;
			}
			Directory.CreateDirectory(ProfileFolder);
			File.Copy(from, ProfilePath(destination), true);
		}

		public void DeleteProfileData(string name)
		{
			if (string.IsNullOrEmpty(name))
				return;
			string path = ProfilePath(name);
			if (File.Exists(path))
				File.Delete(path);
			if (_profileData != null && _profileData.name == name)
				_profileDetached = true;
		}

		/// <summary>
		/// Boot step (GameDataLoadingNode): loads the global save and the active profile unless they
		/// are already current, writes them for a new install, then raises the loaded events.
		/// </summary>
		internal void LoadSaves()
		{
			if (_globalData == null)
				LoadGlobal();
			string active = ActiveProfileName();
			if (_profileData == null || _profileDetached || _profileData.name != active)
				LoadActiveProfile();

			SlotProfileData slot = _globalData.GetData<SlotProfileData>();
			if (string.IsNullOrEmpty(slot.activeProfile) || !File.Exists(GlobalPath))
			{
				slot.activeProfile = _profileData.name;
				SaveGlobalData();
			}

			Raise(OnGlobalDataLoaded);
			Raise(OnProfileDataLoaded);
		}

		private GlobalData Global
		{
			get
			{
				if (_globalData == null)
					LoadGlobal();
				return _globalData;
			}
		}

		private ProfileData Profile
		{
			get
			{
				if (_profileData == null)
					LoadActiveProfile();
				return _profileData;
			}
		}

		private void LoadGlobal()
		{
			_globalData = ReadSave<GlobalData>(GlobalPath) ?? new GlobalData();
			_globalData.UsePrototypes(_prototypes);
		}

		private void LoadActiveProfile()
		{
			string name = ActiveProfileName();
			ProfileData profile = LoadProfileData(name);
			bool isNew = profile == null;
			if (isNew)
				profile = NewProfile(name);
			_profileData = profile;
			_profileDetached = false;
			if (isNew)
				SaveProfileData();
		}

		private string ActiveProfileName()
		{
			string name = Global.GetData<SlotProfileData>().activeProfile;
			return string.IsNullOrEmpty(name) ? DEFAULT_PROFILE : name;
		}

		private ProfileData NewProfile(string name)
		{
			ProfileData profile = new ProfileData();
			profile.name = name;
			profile.UsePrototypes(_prototypes);
			return profile;
		}

		private static string SaveFolder
		{
			get { return Path.Combine(UnityEngine.Application.persistentDataPath, SAVE_FOLDER); }
		}

		private static string ProfileFolder
		{
			get { return Path.Combine(SaveFolder, PROFILE_FOLDER); }
		}

		private static string GlobalPath
		{
			get { return Path.Combine(SaveFolder, GLOBAL_FILE); }
		}

		// Profile names may hold '/' or ':' (the console names them by date), so they are escaped.
		private static string ProfilePath(string name)
		{
			return Path.Combine(ProfileFolder, Uri.EscapeDataString(name) + SAVE_EXTENSION);
		}

		private T ReadSave<T>(string path) where T : class
		{
			if (!File.Exists(path))
				return null;
			try
			{
				string json = _crypto.Decrypt(File.ReadAllBytes(path));
				return JSON.Load(json).Make<T>();
			}
			catch (Exception e)
			{
				UnityEngine.Debug.LogError("GameData: could not read " + path + ": " + e.Message);
				return null;
			}
		}

		private void WriteSave(string path, object data)
		{
			try
			{
				byte[] bytes = _crypto.Encrypt(JSON.Dump(data));
				Directory.CreateDirectory(Path.GetDirectoryName(path));
				string temp = path + ".tmp";
				File.WriteAllBytes(temp, bytes);
				File.Move(temp, path, true);
			}
			catch (Exception e)
			{
				UnityEngine.Debug.LogError("GameData: could not write " + path + ": " + e.Message);
			}
		}

		// Each handler runs on its own, so one that throws does not stop the others or the boot.
		private static void Raise(System.Action handlers)
		{
			if (handlers == null)
				return;
			foreach (Delegate handler in handlers.GetInvocationList())
			{
				try
				{
					((System.Action)handler)();
				}
				catch (Exception e)
				{
					UnityEngine.Debug.LogException(e);
				}
			}
		}
	}
}
