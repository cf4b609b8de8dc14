/*
 * Localization reference pairing a key with its group, where the key's attribute names the group
 * field.
 */
using UnityEngine;

using LanvaTia.App.Core.Data;

namespace Hearts.Config
{
    public class LocalizeText
    {
        [LanvaTia.App.Core.Data.ManifestLocalizeGroup]
        public string group;

        [LanvaTia.App.Core.Data.ManifestLocalize(nameof(group))]
        public string key;
    }
}
