using System.Collections.Generic;
using Jalnodor.Libraries.DarkMatter.Nucleus;

namespace Jalnodor.Libraries.DarkMatter.Chronos
{
    /// <summary>
    /// Named time windows read from the manifest's "chronos" list (TimeSequences), on a clock of
    /// Unix seconds.
    /// </summary>
    public static class ChronosManager
    {
        public const string MANIFEST_KEY = "chronos";

        private static Dictionary<string, TimeSequence> s_Sequences = new Dictionary<string, TimeSequence>();

        public static double currentTime
        {
            get { return DateTimeEx.ToUTCUnixTimestamp(TimeProvider.Current.UtcNow); }
        }

        /// <summary>
        /// Null for a name the manifest does not list.
        /// </summary>
        public static TimeSequence GetTimeSequence(string name)
        {
            TimeSequence sequence;
            return s_Sequences.TryGetValue(name, out sequence) ? sequence : null;
        }

        public static void Initialize(IManifest manifest)
        {
            s_Sequences = new Dictionary<string, TimeSequence>();
            foreach (var sequence in manifest.GetValue<List<TimeSequence>>(new List<TimeSequence>(), MANIFEST_KEY))
            {
                s_Sequences[sequence.name] = sequence;
            }
        }
    }
}
