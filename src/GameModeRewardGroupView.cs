/*
 * Fills one reward row with a quantity label and an icon.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GameModeRewardGroupView : MonoBehaviour
{

    [SerializeField]
    TextMeshProUGUI _labelReward;
    [SerializeField]
    Image _rewardIcon;

    public void Init(long reward, Sprite rewardIcon)
	{
		// A null icon hides both parts and keeps the previous text and sprite.
		if(rewardIcon == null)
		{
            _labelReward.gameObject.SetActive(false);
            _rewardIcon.gameObject.SetActive(false);
            return;

        }
        _labelReward.gameObject.SetActive(true);
        _labelReward.text = reward.ToString();
        _rewardIcon.gameObject.SetActive(true);
        _rewardIcon.sprite = rewardIcon;
    }
}
