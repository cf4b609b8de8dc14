/*
 * Debug-console commands for managing saved player profiles: creating, deleting, switching,
 * snapshotting and loading them. ProfileCommand provides the shared pieces: the profile list, the
 * active name, a summary of a stored profile, switching the active slot, and rebooting the app on
 * the selected data. Commands that change the live profile call SwitchProfile and then Reboot.
 * Delete and save change stored data only and do not reboot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenject;
using LanvaTia.App.Core.Bootstrapping;
using LanvaTia.App.Core.Data;

namespace LanvaTia.Console
{
    public abstract class ProfileCommand : DebugConsoleCommand
    {
        public const string NEW             = "New User";
        public const string CURRENT         = "Current data";

        [Inject] protected App.Core.Data.GameData _gameData;

        public void Reboot()
        {
            // The cached asset loader state is reset before the app hub's PlayMaker FSM receives
            // the REBOOT event.
            var loaderState = _gameData.MemCached.Get<BootstrapLoaderState>("BootstrapLoaderState", false);
            loaderState.assetLoaderState.Reset();
            var appHub = UnityEngine.Object.FindObjectOfType<App.Core.AppHub>();
            appHub.GetComponent<PlayMakerFSM>().SendEvent("REBOOT");
        }

        public List<string> ProfileNames
        {
            get
            {
                return _gameData.GetProfileNames();
            }
        }

        public string ActiveProfile
        {
            get
            {
                // An empty or null activeProfile in the slot data is reported as "default".
                var name = _gameData.GetGlobalData<SlotProfileData>().activeProfile;
                if (string.IsNullOrEmpty(name))
                {
                    name = "default";
                }
                return name;
            }
        }

        public void SwitchProfile(string profileName)
        {
            // PrepareSwitchProfile runs before the active name changes, and the global data is
            // saved afterwards so the new choice is stored.
            _gameData.PrepareSwitchProfile();
            _gameData.GetGlobalData<SlotProfileData>().activeProfile = profileName ;
            _gameData.SaveGlobalData();
        }

        public string ProfileInfo(string profileName)
        {
            // Lists star-map level, Gem and Star quantities, and owned items of the Opponent,
            // GameMode and CardTheme types; a profile that fails to load yields only its name and
            // a not-found line.
            var profile               = _gameData.LoadProfileData(profileName);
            var message               = new StringBuilder();
            message.AppendLine( string.Format(" Profile : {0}", profileName));
            if (profile == null)
            {
                message.AppendLine( " Could not found data");
                return message.ToString() ;
            }
            var startMap = profile.GetData<GameKit.StarMap.UserStarMap>();
            message.AppendLine(string.Format(" StarMap Lv: {0}", startMap.level));
            PlayerInventory inventory = profile.GetData<PlayerInventory>();
            var gem   = inventory.GetQuantityForItemWithId("Gem");
            var star  = inventory.GetQuantityForItemWithId("Star");
            message.AppendLine(string.Format(" Gem: {0} | Star: {1}", gem, star));
            message.AppendLine(" Unlocked Character");
            foreach (var item in inventory.GetItemWithType("Opponent"))
            {
                // Items are appended as " id |" with no newline after the last one, so the next
                // heading continues on the same line.
                message.AppendFormat(" {0} |", item.ItemId);
            }
            message.AppendLine(" Unlocked Game Mode");
            foreach (var item in inventory.GetItemWithType("GameMode"))
            {
                message.AppendFormat(" {0} |", item.ItemId);
            }
            message.AppendLine(" Unlocked Card Theme");
            foreach (var item in inventory.GetItemWithType("CardTheme"))
            {
                message.AppendFormat(" {0} |", item.ItemId);
            }

            return message.ToString();
        }
    }

    [Category("Data", "Profiles"), Alias("New")]
    public class ProfilesNewCommand : ProfileCommand
    {
        public string profileName;
        public string source;

        public override void InitData()
        {
            // The default name joins DateTime.Today's short date and short time strings with an
            // underscore, each formatted by the current culture.
            profileName = string.Format("{0}_{1}", DateTime.Today.ToShortDateString() , DateTime.Today.ToShortTimeString());
        }

        public override string HelpInfo()
        {
            var sb = new StringBuilder();
            sb.AppendLine("Active Profile: " + ActiveProfile);
            // Only an existing profile name is described as a copy source; NEW or any unknown
            // value is described as a fresh profile.
            if (ProfileNames.Contains(source))
            {
                sb.AppendLine("Duplicate Profile Data from :");
                sb.AppendLine(ProfileInfo(source));
            }
            else
            {
                sb.AppendLine("New profile data (like new user)");
            }
            return sb.ToString();
        }

        public override List<string> ValuesOf(string fieldName)
        {
            if (fieldName == "source")
            {
                // NEW comes first, followed by every stored profile name.
                var values = new List<string>(){NEW};
                values.AddRange(_gameData.GetProfileNames()); 
                return values;
            }
            return null;
        }
        public override void Execute(string[] args)
        {
            _gameData.PrepareSwitchProfile();
            // Creates the profile empty or as a copy of source, then makes it active and reboots
            // into it.
            if (source == ProfilesNewCommand.NEW)
            {
                _gameData.CreateProfileData(profileName);
            }
            else
            {
                _gameData.CreateProfileDataFromSource(source, profileName);
            }
            SwitchProfile(profileName);
            Reboot();
        }
    }
    
    [Category("Data", "Profiles"), Alias("Delete")]
    public class ProfilesDeleteCommand : ProfileCommand
    {
        public string profileName;

        public override List<string> ValuesOf(string fieldName)
        {
            if (fieldName == "profileName")
            {
                // The active profile is left out of the choices, so the live profile is not
                // offered for deletion.
                return ProfileNames.Where(n=> n != ActiveProfile).ToList();
            }
            return base.ValuesOf(fieldName);
        }

        public override string HelpInfo()
        {
            var sb = new StringBuilder();
            sb.AppendLine("Active Profile: " + ActiveProfile);
            if (ProfileNames.Contains(profileName))
            {
                sb.AppendLine("Delete Profile Data :");
                sb.AppendLine(ProfileInfo(profileName));
            }
            else
            {
                sb.AppendLine(string.Format("Profile data name {0} Not found", profileName));
            }
            return sb.ToString();
        }
        public override void Execute(string[] args)
        {
            // Names not in the stored list are ignored.
            if (ProfileNames.Contains(profileName))
            {
                _gameData.DeleteProfileData(profileName);
            }
        }
    }

    [Category("Data", "Profiles"), Alias("Switch")]
    public class ProfilesSwitchCommand : ProfileCommand
    {
        public string profileName;
       
        public override string HelpInfo()
        {
            var sb = new StringBuilder();
            sb.AppendLine("Active Profile: " + ActiveProfile);
            if (ProfileNames.Contains(profileName))
            {
                sb.AppendLine("Switch to profile Data :");
                sb.AppendLine(ProfileInfo(profileName));
            }
            else
            {
                sb.AppendLine(string.Format("Profile data name {0} Not found", profileName));
            }
            return sb.ToString();
        }

        public override List<string> ValuesOf(string fieldName)
        {
            if (fieldName == "profileName")
            {
                return ProfileNames.Where(n => n != ActiveProfile).ToList();
            }
            return base.ValuesOf(fieldName);
        }

        public override void Execute(string[] args)
        {
            // Execute repeats the checks made by ValuesOf, so a typed name that is not stored or
            // is already active does nothing.
            if (ProfileNames.Contains(profileName) && profileName != ActiveProfile)
            {
                SwitchProfile(profileName);
                Reboot();
            }
        }
    }

    [Category("Data", "Profiles"), Alias("Save Current Data")]
    public class ProfilesSaveCommand : ProfileCommand
    {
        public string profileName;

        public override void InitData()
        {
            profileName = string.Format("{0}_{1}", DateTime.Today.ToShortDateString(), DateTime.Today.ToShortTimeString());
        }

        public override string HelpInfo()
        {
            var sb = new StringBuilder();
            sb.AppendLine("Active Profile: " + ActiveProfile);
            sb.AppendLine("Save current profile data");
            return sb.ToString();
        }
        public override void Execute(string[] args)
        {
            // Copies the current profile under the new name without switching or rebooting, so the
            // active profile stays the same.
            _gameData.CreateProfileDataFromSource(_gameData.GetCurrentProfileName(), profileName);
        }
    }

    [Category("Data", "Profiles"), Alias("Load")]
    public class ProfilesLoadCommand : ProfileCommand
    {
        public string profileName;

        public override string HelpInfo()
        {
            var sb = new StringBuilder();
            sb.AppendLine("Active Profile: " + ActiveProfile);
            if (ProfileNames.Contains(profileName))
            {
                sb.AppendLine("Switch to profile Data :");
                sb.AppendLine(ProfileInfo(profileName));
            }
            else
            {
                sb.AppendLine(string.Format("Profile data name {0} Not found", profileName));
            }
            return sb.ToString();
        }

        public override List<string> ValuesOf(string fieldName)
        {
            if (fieldName == "profileName")
            {
                // As with switching, the active profile is left out of the choices.
                return ProfileNames.Where(n => n != ActiveProfile).ToList();
            }
            return base.ValuesOf(fieldName);
        }

        /// <summary>
        /// Loading overwrites "default": it switches to it, deletes it, copies the chosen profile
        /// in as "default", then reboots. Does nothing unless profileName is an existing profile
        /// other than "default".
        /// </summary>
        public override void Execute(string[] args)
        {
            if (!ProfileNames.Contains(profileName) || profileName == "default")
            {
                return;
            }
            SwitchProfile("default");
            _gameData.DeleteProfileData("default");
            _gameData.CreateProfileDataFromSource(profileName, "default");
            Reboot();
        }
    }
}
