/*
 * Slide-in toast. OnShow takes a count, a description and a reward type. ShowNotification lays out
 * the text, icon and count depending on whether a reward type is given. Animate then slides the
 * toast from y 800 down to 460 and back, and asks the module manager to hide it.
 */
using TMPro;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using LanvaTia.GameKit.VirtualGoods;
using Zenject;

public class ToastNotification : BaseNotification
{

    private const float _POS_Y = 800f;

    [SerializeField] private TextMeshProUGUI _numberItem;
    [SerializeField] private TextMeshProUGUI _description;
    [SerializeField] private Image _rewardIcon;
    [SerializeField] private GameObject _slot;
    [SerializeField] private Vector3 _haveItemPos;
    [SerializeField] private Vector3 _emptyPos;
    [SerializeField] private Vector3 _itemNumPos;
    [SerializeField] private Vector3 _itemNumZeoPos;

    [Header("Animation")]
    [SerializeField]
    private float _timeShow;
    [SerializeField]
    private float _timeDelay;

    [Inject]
    GameItemDatabase _itemDatabase;

    public override void OnShow(params object[] args)
    {
        base.OnShow(args);

        // args[0] must be a boxed int or the cast throws; args[1] and args[2] become null when
        // they are not strings.
        int numberItem = (int)args[0];
        string descript = args[1] as string;
        string rewardType = args[2] as string;
        ShowNotification(numberItem, descript, rewardType);
    }

    public override void OnHide(params object[] args)
    {
        base.OnHide(args);
    }

    private void ShowNotification(int numberItem, string descript, string rewardType)
    {
        _description.text = descript;


        // No reward type hides the icon slot and moves the description to _emptyPos.
        if (!string.IsNullOrEmpty(rewardType))
        {
           
            _description.transform.localPosition = _haveItemPos;
            _slot.SetActive(true);
            // A count of 3 shows "x3" with the icon at _itemNumPos; 0 or less hides the count and
            // uses _itemNumZeoPos.
            if (numberItem > 0)
            {               
                _rewardIcon.transform.localPosition = _itemNumPos;
                _numberItem.gameObject.SetActive(true);
                _numberItem.text = "x" + numberItem;
            }
            else
            {                
                _rewardIcon.transform.localPosition = _itemNumZeoPos;
                _numberItem.gameObject.SetActive(false);
            }

            _rewardIcon.sprite = _itemDatabase.GetCurrencyIcon(rewardType);
        }
        else
        {
            _slot.SetActive(false);
            _description.transform.localPosition = _emptyPos;
        }


        Animate();
    }

    private void Animate()
    {
        gameObject.SetActive(true);
        // Each show restarts from the same start height.
        transform.localPosition = new Vector3(0, _POS_Y, 0);
        Sequence move = DOTween.Sequence();

        // Total time is twice _timeShow plus _timeDelay: with 0.3 and 2, the hide request comes
        // after 2.6 s.
        move.Append(transform.DOLocalMoveY(460, _timeShow));
        move.Append(transform.DOLocalMoveY(_POS_Y, _timeShow).SetDelay(_timeDelay).OnComplete(() =>
        {
            _moduleManager.Hide(Notifications.ToastNotification, new object[0]);
        }));
    }

}
