using UnityEngine;

namespace LanvaTia.ThirdParty.UserVoice
{
    /// <summary>
    /// The UserVoice feedback screen. No UserVoice SDK is present here, so each request is printed.
    /// </summary>
    public class UserVoice
    {
        public static UserVoice Instance { get; } = new UserVoice();

        public void Initialize()
        {
            Debug.Log("[UserVoice] Initialize");
        }

        public void ShowUserVoice()
        {
            Debug.Log("[UserVoice] ShowUserVoice");
        }
    }
}
