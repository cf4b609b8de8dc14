/*
 * Feedback bridge for each platform, initialized from a JSON string, that opens the interface,
 * forum, contact or new-idea screens.
 */
using UnityEngine;

namespace LanvaTia.ThirdParty.UserVoice
{
    public interface IUserVoicePlatform
    {
	    void Initialize(string json);
        void ShowInterface();
        void ShowForum();
        void ShowContactUs();
        void ShowNewIdeas();
    }
}
