/*
 * Holds one product's store identifiers and picks the one for the running Unity platform: the
 * Apple id on iPhone, the Google id on Android, and the default id anywhere else, including the
 * editor.
 */
using UnityEngine;
using LanvaTia.App.InAppPurchaser.Interface;

using LanvaTia.App.Core.Data;

namespace LanvaTia.App.InAppPurchaser.Data {
    public class PlatformProductID : IPlatformProductID {

        public PlatformProductID() { }
        
        public string DefaultProductId;
        public string AppleProductId;
        public string GoogleProductId;

        public string getId {
            get {
                if (Application.platform == RuntimePlatform.IPhonePlayer) return AppleProductId;
                if (Application.platform == RuntimePlatform.Android) return GoogleProductId;
                return DefaultProductId;
            }
        }

        /// <summary>
        /// Returns the platform-selected id, so string formatting prints the store id, or null if
        /// that field is unset.
        /// </summary>
        public override string ToString() {
            return getId;
        }
    }
}
