/*
 * Hidden debug console command that edits the stored ad play-session data, chosen by its first
 * argument. info logs the current and reward session counts; reset sets the play session back to
 * the configured value, reward adds the configured reward amount, show sets it to 0, enable and
 * disable switch the session flag, and update moves lastOpen back one day. Every branch but info
 * saves the profile; no argument or an unknown word does nothing.
 */
using Zenject;
using UnityEngine;

using LanvaTia.Console;
using LanvaTia.App.Core.Data;

[Hide]
[Category("System")]
[Alias("Watch ads")]
public class WatchAdCommand : DebugConsoleCommand
{
    [Inject] AdvertisementManager _adManager;
    [Inject] GameData _gameData;

    public override void Execute(string[] args)
    {
        if (args.Length > 0)
        {
            // Equals is case-sensitive, so "Info" matches no branch.
            if (args[0].Equals("info"))
            {
                var adConfig = _gameData.GetGlobalData<AdsConfig>();
                var view = _gameData.GetProfileData<AdsViewData>();
                Debug.LogFormat("Session current {0} reward session {1}", view.adSessionData.playSession, adConfig.adPlaySession.rewardSession);
            }
            else if (args[0].Equals("reset"))
            {
                var adConfig = _gameData.GetGlobalData<AdsConfig>();
                var view = _gameData.GetProfileData<AdsViewData>();
                // reset restores the configured playSession rather than zero; show is the branch
                // that zeroes it.
                view.adSessionData.playSession = adConfig.adPlaySession.playSession;
                _gameData.SaveProfileData();
            }
            else if (args[0].Equals("reward"))
            {
                var adConfig = _gameData.GetGlobalData<AdsConfig>();
                var view = _gameData.GetProfileData<AdsViewData>();
                // With playSession 3 and rewardSession 2, playSession becomes 5.
                view.adSessionData.playSession += adConfig.adPlaySession.rewardSession;
                _gameData.SaveProfileData();
            }
            else if (args[0].Equals("show"))
            {
                var view = _gameData.GetProfileData<AdsViewData>();
                view.adSessionData.playSession = 0;
                _gameData.SaveProfileData();
            }
            else if (args[0].Equals("enable"))
            {
                var view = _gameData.GetProfileData<AdsViewData>();
                view.adSessionData.enable = true;
                _gameData.SaveProfileData();
            }
            else if (args[0].Equals("disable"))
            {
                var view = _gameData.GetProfileData<AdsViewData>();
                view.adSessionData.enable = false;
                _gameData.SaveProfileData();
            }
            else if (args[0].Equals("update"))
            {
                var view = _gameData.GetProfileData<AdsViewData>();
                // The current local time minus one day, stored with DateTime.ToBinary, which keeps
                // the local kind.
                view.lastOpen = System.DateTime.Now.Subtract(System.TimeSpan.FromDays(1)).ToBinary();
                _gameData.SaveProfileData();
            }
        }
    }

    public override string HelpInfo()
    {
        return "In order to control the play session to view rewarded ads\n"
        + "'watch ad . info' to show information of current play session\n"
        + "'watch ad . reset' reset play session\n"
        + "'watch ad . reward' reward play session\n"
        + "'watch ad . enable' to enable watch ad session\n"
        + "'watch ad . disable' to disable watch ad session\n"
        + "'watch ad . show' make the play session reduce to 0 in order to trigger watch ad\n"
        + "'watch ad . update' make the current open day is reset into yesterday to when we open the app we will see whether it update or not";
    }
}
