/*
 * Star-map event ids: each member is one above the one before, so StarMap_ProcessUnlockNode, the
 * tenth, is 1709.
 */
namespace LanvaTia.App.Core.Event
{
	/// <summary>
	/// Star-map events (sent as (int)).
	/// </summary>
	public enum GameEventId
	{
		StarMap_SelectLevel = 1700,
		StarMap_AnimationComplete,
		StarMap_OnCompleteConstellation,
		StarMap_OnFirstTimeGetStar,
		StarMap_OnFirstTimeGetStarFinish,
		StarMap_OnNodeUnlockFinish,
		StarMap_OnPopupChestAnimationComplete,
		StarMap_Pause,
		StarMap_Resume,
		StarMap_ProcessUnlockNode
	}
}
