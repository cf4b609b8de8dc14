using LanvaTia.GameKit.InventoryManagement;
using TMPro;
using UnityEngine;
using Zenject;

/// <summary>
/// The player's gem balance on screen. It follows the inventory except while a reward animation
/// holds it (pauseRequest above 0), and catches up once every hold is released.
/// </summary>
public class UIBankRollUser : MonoBehaviour
{
    public int pauseRequest;

    [SerializeField]
    private TextMeshProUGUI _labelValue;

    [Inject]
    private PlayerStorage _playerStorage;

    private void Update()
    {
        if (pauseRequest <= 0)
        {
            _labelValue.text = ((int)_playerStorage.GetQuantityForItem("Gem")).ToString();
        }
    }
}
