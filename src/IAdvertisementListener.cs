/// <summary>
/// Rewarded video callbacks: one grants the reward, the other handles dismissal.
/// </summary>
public interface IAdvertisementListener
{
	void OnRewardedVideoAdShouldReward();
    void OnRewardedVideoAdDismissed();
}
