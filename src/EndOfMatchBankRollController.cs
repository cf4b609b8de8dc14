using DG.Tweening;
using LanvaTia.GameKit.InventoryManagement;
using TMPro;
using UnityEngine;
using Zenject;

/// <summary>
/// Gem balance of the end-of-match screen. It starts on the current balance; rewards set it back to
/// the balance before them and count it up, showing the gain, after MoveDown slides it into view.
/// </summary>
public class EndOfMatchBankRollController : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI _labelValue;
    [SerializeField]
    private TextMeshProUGUI _labelChange;
    [SerializeField]
    private Vector3 _showPosition;
    [SerializeField]
    private float _moveDuration = 0.5f;
    [SerializeField]
    private float _countDuration = 1f;

    [Inject]
    private PlayerStorage _playerStorage;

    private float _value;
    private Tween _countTween;

    private void Start()
    {
        SetBankValue(_playerStorage.GetQuantityForItem("Gem"), 0);
    }

    public void SetBankValue(float value, float change)
    {
        _countTween.Kill();
        _value = value;
        _labelValue.text = ((int)value).ToString();
        ShowChange(change);
    }

    public void UpdateBankRoll(float value, float change)
    {
        _countTween.Kill();
        ShowChange(change);
        _countTween = DOTween.To(() => _value, v =>
        {
            _value = v;
            _labelValue.text = ((int)v).ToString();
        }, value, _countDuration);
    }

    public void MoveDown()
    {
        transform.DOLocalMove(_showPosition, _moveDuration);
    }

    private void ShowChange(float change)
    {
        _labelChange.text = change > 0 ? "+" + (int)change : string.Empty;
    }
}
