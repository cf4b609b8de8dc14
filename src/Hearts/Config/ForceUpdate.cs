/*
 * Decides whether the running app is older than a minimum version from the manifest, comparing
 * dot-separated numbers part by part.
 */
using UnityEngine;

using LanvaTia.App.Core.Data;

namespace Hearts.Config
{
    [Manifest]
    [DontSave]
    public class ForceUpdate : IGlobalData
    {
        public string minimumVersion;
        public string url;

        /// <summary>
        /// Returns false whenever the url or the minimum version is empty. Otherwise it is true
        /// only when Application.version compares lower; for example, 1.2 against 1.10 needs an
        /// update, because 2 is less than 10 numerically.
        /// </summary>
        public bool needUpdate
        {
            get
            {
                if (string.IsNullOrEmpty(url))
                {
                    return false;
                }

                if (string.IsNullOrEmpty(minimumVersion))
                {
                    return false;
                }

                Version currentVersion = new Version(Application.version);
                Version minVersion = new Version(minimumVersion);

                int result = currentVersion.CompareTo(minVersion);
                return result < 0;
            }
        }
    }

    public class Version
    {
        public string version;
        protected System.Collections.Generic.List<int> numbers;

        public Version(string _version)
        {
            version = _version;
            var vals = version.Split('.');
            numbers = new System.Collections.Generic.List<int>();

            // Any dot-separated part that is not a whole number counts as 0, so 1.2b parses as 1,
            // 0.
            foreach (var item in vals)
            {
                int tryParsedValue;
                if (int.TryParse(item, out tryParsedValue))
                {
                    numbers.Add(tryParsedValue);
                }
                else
                {
                    numbers.Add(0);
                }
            }
        }

        /// <summary>
        /// Pads the shorter number list with zeros in place on both instances, so 1.2 equals 1.2.0.
        /// It then returns the comparison of the first differing part, or 0 if none differ.
        /// </summary>
        public int CompareTo(Version other)
        {
            while (numbers.Count > other.numbers.Count)
            {
                other.numbers.Add(0);
            }
            while (other.numbers.Count > numbers.Count)
            {
                numbers.Add(0);
            }

            for (int i = 0; i < numbers.Count; i++)
            {
                var compareDif = numbers[i].CompareTo(other.numbers[i]);
                if (compareDif != 0)
                {
                    return compareDif;
                }
            }
            return 0;
        }
    }
}
