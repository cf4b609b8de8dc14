/*
 * Animates the passing of cards between seats. SetupPassCard points each group at the seat of the
 * player who receives that group's cards, and builds the label text from localized strings.
 * StartAnim tweens each card to its target with staggered delays and alternating tilt. BackUpAnim
 * records starting positions when the object starts, and ResetAnim uses them to put cards back and
 * hide them.
 */
using DG.Tweening;
using Hearts.Config;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Localization;
using LanvaTia.TrickBasedCardGame;
using Zenject;

public class PassCardAnim : MonoBehaviour
{
    [SerializeField]
    private CardPassAnimConfig _animConfig;

    [Header("Ease Function")]
    public Ease ease;

    [Header("Groups Card")]
    public List<GroupCard> groups;

    [SerializeField] Seat _seat;

    [SerializeField] TextMeshProUGUI _textPassCard;

    [Inject]
    private GameData _gameData;

    [Inject]
    private LocalizationManager _localization;

    /// <summary>
    /// Maps each passing style to a localization key for its suffix; a style not listed leaves the
    /// label without a suffix.
    /// </summary>
    Dictionary<CardPassingConfig.CardPassingStyle, int> _mapStypes = new Dictionary<CardPassingConfig.CardPassingStyle, int>
    {
        { CardPassingConfig.CardPassingStyle.LEFT , -722976660 },
        { CardPassingConfig.CardPassingStyle.RIGHT , -931778985 },
        { CardPassingConfig.CardPassingStyle.ACROSS , 687720356 },
    };

    private void Start()
    {
        BackUpAnim();
    }

    public void SetupPassCard(CardGameManager game)
    {
        // Group i carries player i's cards; its target becomes the seat of the player the card
        // passer says receives them.
        for (int i = 0; i < groups.Count; i++)
        {
            var player = game.GetPlayerAtIndex(i);
            var sendPlayer = game.CardPasser.GetPlayerReceivingPassedCardsFromPlayer(game, player);

            var group = groups[i];
            var playerRec = _seat.GetSeat(sendPlayer);
            group.target = playerRec.seat;
        }

        var str = _localization.GetString(1962887554);
        var style = game.CardPasser.GetCurrentPassingStyle(game);
        if(_mapStypes.ContainsKey(style))
        {
            var keyStr = _mapStypes[style];
            var textStyle = _localization.GetString(keyStr);
            // Keeps exactly one leading space between the base text and the style suffix.
            if(!textStyle.StartsWith(" "))
            {
                textStyle = " " + textStyle;
            }
            str += textStyle;
        }

        _textPassCard.text = str;
    }

    public void StartAnim()
    {
        // pass card
        foreach (var group in groups)
        {
            // The tilt side is random for each group and flips for each card. Example: starting at
            // -1, the rotations are -r1, +r2, -r3.
            var signX = Random.Range(0, 2) == 0 ? -1 : 1;
            var delay = 0f;

            foreach (var card in group.cards)
            {
                var randRotation = _animConfig.rotation.Random() * signX;
                card.DOMove(group.target.position, GameDataExt.SpeedConfig(_gameData).cardPass.time).SetDelay(delay).SetEase(ease);
                card.DORotate(new Vector3(0, 0, randRotation), GameDataExt.SpeedConfig(_gameData).cardPass.rotationTime).SetDelay(delay).SetEase(ease);

                // Delays accumulate, so cards in a group leave one after another, each gap drawn
                // at random from the speed config.
                delay += GameDataExt.SpeedConfig(_gameData).cardPass.delay.Random();
                signX *= -1;
            }
        }
    }

    public void BackUpAnim()
    {
        foreach (var group in groups)
        {
            group.posCaches.Clear();
            foreach (var card in group.cards)
            {
                group.posCaches.Add(card.position);
                card.gameObject.SetActive(true);
            }
        }
    }

    public void ResetAnim()
    {
        // pass card
        foreach (var group in groups)
        {
            foreach (var card in group.cards)
            {
                // A card's position is found by its index in cards, so posCaches must have been
                // built from the same list by BackUpAnim.
                card.position = group.posCaches[group.cards.IndexOf(card)];
                card.eulerAngles = Vector3.zero;
                card.gameObject.SetActive(false);
            }
        }

    }

    [System.Serializable]
    public class GroupCard
    {
        public string name;
        public Transform target;

        public List<Transform> cards;

        /// <summary>
        /// Filled by BackUpAnim with one start position per card, in the same order as cards.
        /// </summary>
        [HideInInspector]
        public List<Vector3> posCaches;
    }
}
