/*
 * Lays out a hand of cards as an arc of pooled cells and animates them. SetCards and PassCard add
 * or drop cards while keeping cells in SortCard order. SortCell then gives each cell an angle, and
 * EstimateCellPosition turns that angle and the cell's size into a position and rotation.
 * CardPosition applies these at once or through DOTween tweens kept in _tweeners. SortCell must
 * run before any positioning, because positions come only from the stored angles. Hidden cells
 * wait in storecells until restored, and SelectedCard resizes the chosen card and its neighbours
 * before the arc is recomputed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using LanvaTia.App.Core;

using LanvaTia.App.Core.Data;
using LanvaTia.CardEngine;
using Hearts.Config;
using Zenject;
using UnityEngine.EventSystems;
using LorbeNor.Utils;

public class FanView : MonoBehaviour
{
    /// <summary>
    /// Cells taken out of the arc by HideCard; their pooled objects stay alive until RestoreCard
    /// puts them back or RemoveCard releases them.
    /// </summary>
    public List<FanCell> storecells = new List<FanCell>();
    /// <summary>
    /// Tweens started by the most recent layout pass; each pass clears this list before adding its
    /// own.
    /// </summary>
    private readonly List<Tweener> _tweeners = new List<Tweener>();
    /// <summary>
    /// Views put back by RestoreCard and not yet reported by RestoreCardComplete; SelectedCard does
    /// not deselect these.
    /// </summary>
    private List<CardView> _cardsRestoring = new List<CardView>();
    /// <summary>
    /// Z spacing between neighbouring cells, so each cell sits at its own depth in list order.
    /// </summary>
    public const float DeltaZ = 0.01f;
    /// <summary>
    /// Replaced in Awake by the fan section of the global VisualConfig.
    /// </summary>
    [SerializeField] private FanConfig _config;
    [SerializeField] private SmoothAnim _smooth;
    [SerializeField] private Shuffle _shuffle;
    [SerializeField] private PassCardAnim _passCard;
    [SerializeField] public GameObject ImageBlackHighLight;
    [Inject] private GameData _gameData;

    public FanCellView prefabView;

    public GameObjectPoolManager poolCard;
    public GameObjectPoolManager poolCell;

    public PlayMakerFSM fsm;

    /// <summary>
    /// Visible cells, kept in SortCard order; after SortCell, index 0 holds the largest angle and
    /// the last cell the smallest.
    /// </summary>
    public List<FanCell> cells;


    public CardView cardSelected;
    private List<CardView> _cardsDragging = new List<CardView>();
    public PointerEventData dragPnt;

    public List<CardView> CardViews()
    {
        return this.cells.Select(c => c.View).ToList();
    }

    public List<Card> Cards()
    {
        return this.CardViews().Select(c => c.Card).ToList();
    }

    public void Awake()
    {
        VisualConfig visualConfig = _gameData.GetGlobalData<VisualConfig>();
        _config = visualConfig.fan;
        SetupConfig();
    }

    public void SetupConfig()
    {
    }

    /// <summary>
    /// A null list disables every card; otherwise only cards contained in the list are enabled.
    /// </summary>
    public void SetCardEnables(List<Card> enableCards)
    {
        foreach (var item in cells)
        {
            Card crd = item.View.Card;
            bool isEnable = enableCards != null && enableCards.Contains(crd);
            item.View.IsEnable = isEnable;
        }
    }

    /// <summary>
    /// Sorts the caller's list in place, then adds and removes only the cards that differ from the
    /// fan. If nothing changed the layout is left alone; otherwise cells snap to their new places
    /// without tweening.
    /// </summary>
    public void SetCards(List<Card> cards)
    {
        this.SortCard(cards);

        List<Card> crdsOnFan = this.Cards();
        List<Card> addingCards = cards.Where(c => !crdsOnFan.Contains(c)).ToList();
        List<Card> removingCards = crdsOnFan.Where(c => !cards.Contains(c)).ToList();

        if (addingCards.Count > 0)
        {
            this.AddCards(addingCards);
        }
        if (removingCards.Count > 0)
        {
            this.RemoveCards(removingCards);
        }

        if (addingCards.Count > 0 || removingCards.Count > 0)
        {
            this.SortCell();
            _tweeners.Clear(false);
            this.CardPosition(false);
        }
    }

    /// <summary>
    /// New cards start displaced by _passCard.offset and slide into place after a delay, while
    /// cards already held spread to their new slots. Running tweens are killed first so no card
    /// keeps moving towards an old slot.
    /// </summary>
    public void PassCard(List<Card> cards)
    {
        this.AddCards(cards);
        this.SortCell();
        _tweeners.ForEach(t =>
        {
            if (!t.IsComplete())
            {
                t.Kill(false);
            }
        });
        _tweeners.Clear();
        for (var i = 0; i < cells.Count; i++)
        {
            var cellI = cells[i];
            this.EstimateCellPosition(cellI);

            if (cards.Contains(cellI.View.Card))
            {
                cellI.go.transform.localEulerAngles = cellI.euler;
                cellI.go.transform.localPosition = cellI.pos + _passCard.offset;
                _tweeners.Add(cellI.go.transform
                    .DOLocalMove(cellI.pos, _passCard.timeCardUp)
                    .SetDelay(_passCard.timeCardUpDelay).SetEase(_passCard.ease));
            }
            else
            {
                _tweeners.Add(cellI.go.transform.DOLocalMove(cellI.pos, _passCard.timeCardExtend).SetEase(_passCard.ease));
                _tweeners.Add(cellI.go.transform.DOLocalRotate(cellI.euler, _passCard.timeCardExtend).SetEase(_passCard.ease));
            }
        }
    }

    /// <summary>
    /// Drives _shuffle.lerp from 0 to 1 over _shuffle.duration, recomputing every cell's vertical
    /// offset at each step.
    /// </summary>
    [ContextMenu("StartAnimSuffle")]
    public void StartAnimSuffle()
    {
        PrepareAnimSuffle();
        DOTween.To(()=> 0f, l=> {
            _shuffle.lerp = l;
            this.ShuffleChange();
        }, 1f, _shuffle.duration).SetEase(Ease.Linear);
    }


    /// <summary>
    /// Puts every cell at the shuffle's starting height.
    /// </summary>
    [ContextMenu("PrepareAnimSuffle")]
    public void PrepareAnimSuffle()
    {
        _shuffle.lerp = 0;
        this.ShuffleChange();
    }


    /// <summary>
    /// Each cell starts its rise delay later than the one before it. With 4 cells and delay 0.5,
    /// total is 3; at lerp 0.5, sub is 1.5, so cells 0 to 3 get progress 1.5, 1, 0.5 and 0, clamped
    /// to 0..1 by Mathf.Lerp. At lerp 1 even the last cell reaches progress 1.
    /// </summary>
    private void ShuffleChange()
    {
        float total = 1 + _shuffle.delay * cells.Count;
        float sub = _shuffle.lerp * total;
        foreach (var item in cells)
        {
            item.globalY = LanvaTia.App.Sys.Math.Tween.Interpolate(_shuffle.tweenFunction, _shuffle.src, _shuffle.dest, Mathf.Lerp(0, 1, sub - cells.IndexOf(item) * _shuffle.delay));
        }
        this.UpdatePostion(true);
    }

    /// <summary>
    /// Looks in both visible and hidden cells. With cleanup, the objects go back to their pools and
    /// an empty list is returned. Without it, the views are returned so the caller takes them over.
    /// </summary>
    public List<CardView> RemoveCard(CardView card, bool cleanup = true)
    {
        List<FanCell> lstCell = cells.Where(c => c.View == card).ToList();


        lstCell.AddRange(storecells.Where(c => c.View == card));
        lstCell.Distinct();


        this.cells.RemoveAll(c => c.View == card);
        this.storecells.RemoveAll(c => c.View == card);
        this.SortCell();
        this.UpdatePostion(false);
        if (cleanup)
        {
            foreach (var item in lstCell)
            {
                this.poolCard.ReturnInstance(item.View.gameObject);
                this.poolCell.ReturnInstance(item.go.gameObject);
            }
            lstCell.Clear();
        }

        return lstCell.Select(l => l.View).ToList();
    }
    /// <summary>
    /// Moves the cell out of the arc into storecells without releasing it, resets all sizes and
    /// reflows the rest; unknown views are ignored.
    /// </summary>
    public void HideCard(CardView view)
    {
        FanCell cell = cells.FirstOrDefault(c => c.View == view);
        if (cell == null)
        {
            return;
        }
        storecells.Add(cell);
        this.cells.Remove(cell);
        _cardsDragging.Remove(view);
        this.ResetScale();
        this.SortCell();
        this.UpdatePostion();
    }


    public void RestoreCardComplete(CardView view)
    {
        this._cardsRestoring.RemoveAll(c => c == view);
    }
    /// <summary>
    /// Puts a hidden cell back at its sorted index at normal size, marked as restoring until
    /// RestoreCardComplete is called.
    /// </summary>
    public void RestoreCard(CardView view)
    {
        FanCell cell = storecells.FirstOrDefault(c => c.View == view);
        if (cell == null)
        {
            return;
        }


        this._cardsRestoring.Add(view);

        cell.cardSize = _config.normal;
        cell.go.SetView(view, true);
        var index = this.CalIndex(view.Card);
        this.cells.Insert(index, cell);
        this.storecells.Remove(cell);
        this.ResetScale();
        this.SortCell();
        this.UpdatePostion();
    }

    /// <summary>
    /// If the view is not in the fan, indexCell is -1 and every card returns to normal size.
    /// Otherwise the chosen card takes the highlight size, cards one index away take the near size
    /// and the rest the non-highlight size; selecting index 3 makes 2 and 4 near.
    /// </summary>
    public void SelectedCard(CardView cardView)
    {
        FanCell cell = cells.FirstOrDefault(c => c.View == cardView);
        var indexCell = cells.IndexOf(cell);
        foreach (var item in cells)
        {
            bool isHighLight = item == cell;
            FanConfig.CardSize cardSize = null;
            var curIndex = cells.IndexOf(item);
            if (indexCell < 0)
            {
                cardSize = _config.normal;
            }
            else if (isHighLight)
            {
                cardSize = _config.hightLight;
            }
            else if (Mathf.Abs(curIndex - indexCell) == 1)
            {
                cardSize = _config.nearHightLight;
            }
            else
            {
                cardSize = _config.noneHightLight;
            }
            item.cardSize = cardSize;
            // Cards being restored or dragged keep their current selection state.
            if (!isHighLight && !this._cardsRestoring.Contains(item.View) && !_cardsDragging.Contains(item.View))
            {
                item.View.Deselected();
            }


        }

        this.SortCell();
        this.UpdatePostion();
    }

    public void ResetScale()
    {
        foreach (var item in cells)
        {
            item.cardSize = _config.normal;
        }
    }

    /// <summary>
    /// Sorts in place by the position of each card's suit name in _config.orderSuits, then by rank.
    /// Rank 1 is placed after the other ranks of its suit, so ranks 1, 13, 2 sort as 2, 13, 1.
    /// </summary>
    public List<Card> SortCard(List<Card> src)
    {
        src.Sort((c1, c2) =>
        {
            var sSr = _config.orderSuits.FirstOrDefault(c => c.CompareTo(c1.Suit.name) == 0);
            var sDsr = _config.orderSuits.FirstOrDefault(c => c.CompareTo(c2.Suit.name) == 0);
            int rsSr = _config.orderSuits.IndexOf(sSr);
            int rsDsr = _config.orderSuits.IndexOf(sDsr);
            int ranker = rsSr - rsDsr;
            if (ranker == 0)
            {
                ranker = c1.Rank == 1 ? 1 : c2.Rank == 1 ? -1 : c1.Rank - c2.Rank;
            }

            return ranker;
        });
        return src;
    }

    /// <summary>
    /// Each card gets a pooled cell and a pooled card view, parented under this transform at the
    /// origin. The sorted insert index is computed before the cell is added, and placement is left
    /// to the later layout pass.
    /// </summary>
    private void AddCards(List<Card> cards)
    {
        foreach (var card in cards)
        {
            FanCellView goCard = this.poolCell.AcquireInstantiate(Vector3.zero).GetComponent<FanCellView>();
            CardView cardView = this.poolCard.AcquireInstantiate(Vector3.zero).GetComponent<CardView>();
            var c = new FanCell
            {
                cardSize = _config.normal,
                go = goCard
            };
            var index = this.CalIndex(card);
            goCard.SetView(cardView, false);
            cardView.transform.localPosition = Vector3.zero;
            goCard.transform.SetParent(this.transform, false);
            goCard.transform.localPosition = Vector3.zero;
            cardView.SetCard(card);
            this.cells.Insert(index, c);
        }
    }


    /// <summary>
    /// Cards not among the visible cells are skipped; for found ones, both pooled objects are
    /// returned and the cell leaves the list.
    /// </summary>
    public void RemoveCards(List<Card> cards)
    {
        foreach (var item in cards)
        {
            FanCell cell = this.cells.FirstOrDefault(ce => ce.View.Card == item);
            if (cell == null)
            {
                continue;
            }
            this.poolCard.ReturnInstance(cell.View.gameObject);
            this.poolCell.ReturnInstance(cell.go.gameObject);
            this.cells.Remove(cell);
        }
    }

    /// <summary>
    /// Finds where a card belongs by sorting the current cards plus the new one: with 2, 5 and 13
    /// of one suit on the fan, adding a 7 gives index 2.
    /// </summary>
    private int CalIndex(Card card)
    {
        List<Card> cards = this.Cards();
        cards.Add(card);
        this.SortCard(cards);
        var index = cards.IndexOf(card);
        return index;
    }

    public bool IsRestoring(CardView cardView)
    {
        return this._cardsRestoring.Contains(cardView);
    }



    /// <summary>
    /// Gives each cell an angle on the configured arc, centred on 90 degrees. The base gap is
    /// (maxLen − sizeCard)/(count − 1), capped at maxPerCard; each gap is then scaled by the card's
    /// horizontal size and capped at maxPerCardScale, while the last card counts its full width.
    /// For example, maxLen 10, sizeCard 2 and 5 cards give a base gap of 2 if maxPerCard allows it.
    /// </summary>
    [ContextMenu("SortCell")]
    void SortCell()
    {
        if (cells.Count == 0)
        {
            return;
        }

        float sizeCard = _config.GetResolution().sizeCard;
        float maxPerCard = _config.GetResolution().maxPerCard;
        float fanWidth = _config.GetResolution().maxLen;
        float maxPerCardScale = _config.GetResolution().maxPerCardScale;

        var initAngle = 90f - _config.GetResolution().arc * 0.5f;
        var lastAngle = 90f + _config.GetResolution().arc * 0.5f;

        var lstCell = cells.Last();
        var lastWidth = sizeCard * lstCell.cardSize.horizontal;
        var disPerCrd = cells.Count == 1 ? 0 : Mathf.Min(maxPerCard, (fanWidth - sizeCard) / (cells.Count - 1));

        float total = lastWidth + cells.Where(c => c != lstCell).Sum(c => Mathf.Min(maxPerCardScale, c.cardSize.horizontal * disPerCrd));


        //Check fan width not fill out
        float sub = (fanWidth - total) * 0.5f;




        // Start at half the unused width plus half the last card, so the spread is centred; a
        // single card gets t = 0.5 and angle 90.
        sub = sub + lastWidth * 0.5f;


        for (int i = 0; i < cells.Count; i++)
        {

            // Walks from the last cell to the first, so the last cell takes the smallest angle.
            var itemIndex = cells.Count - i - 1;
            var cellI = cells[itemIndex];
            float t = sub / fanWidth;

            // LerpUnclamped lets a spread wider than maxLen run past the arc ends instead of
            // piling up at them.
            cellI.angle = Mathf.LerpUnclamped(initAngle, lastAngle, t);

            if (itemIndex > 0)
            {
                var lastCell = cells[itemIndex - 1];
                // The gap between a cell and the next one is set by the earlier cell's horizontal
                // size, so an enlarged card pushes its successor further away.
                sub = sub + Mathf.Min(maxPerCardScale, lastCell.cardSize.horizontal * disPerCrd);
            }
        }
    }


    void UpdatePostion(bool iComplete = false)
    {
        _tweeners.Clear(iComplete);
        this.CardPosition(true);
    }

    /// <summary>
    /// Smooth mode tweens position, rotation and uniform scale over _smooth.time; otherwise the
    /// values are set at once.
    /// </summary>
    private void CardPosition(bool smoothly)
    {
        for (var i = 0; i < cells.Count; i++)
        {
            var cellI = cells[i];
            this.EstimateCellPosition(cellI);

            if (smoothly)
            {
                _tweeners.Add(cellI.go.transform.DOLocalMove(cellI.pos, _smooth.time).SetEase(_smooth.ease));
                _tweeners.Add(cellI.go.transform.DOLocalRotate(cellI.euler, _smooth.time).SetEase(_smooth.ease));
                _tweeners.Add(cellI.go.transform.DOScale(cellI.cardSize.scaleFactor, _smooth.time).SetEase(_smooth.ease));
            }
            else
            {
                cellI.go.transform.localPosition = cellI.pos;
                cellI.go.transform.localEulerAngles = cellI.euler;
                cellI.go.transform.localScale = Vector3.one * cellI.cardSize.scaleFactor;
            }
        }
    }


    /// <summary>
    /// Places the cell on a circle: Vector3.right is rotated by the angle about Z, at length radius
    /// plus the card's vertical size. The card is tilted by the angle minus _config.rotation, or
    /// minus 90 for a lone card, so a lone card at angle 90 stands upright. Y then gets the
    /// configured offset plus the shuffle's globalY.
    /// </summary>
    void EstimateCellPosition(FanCell cell)
    {

        var r = Quaternion.AngleAxis(cell.angle, Vector3.forward);

        var pos = r * Vector3.right * (_config.GetResolution().radius + cell.cardSize.vertical);


        var index = this.cells.IndexOf(cell);
        float rotFac = _config.rotation;

        if (index == 0 && cells.Count == 1)
        {
            rotFac = 90f;
        }

        var euler = new Vector3(0, 0, cell.angle - rotFac);

        pos.y += _config.GetResolution().offset + cell.globalY;
        // Each later cell sits DeltaZ further along negative Z.
        pos.z = -index * DeltaZ;


        cell.pos = pos;
        cell.euler = euler;
    }


    /// <summary>
    /// src and dest are the globalY values a card moves between. delay is the stagger between
    /// cards, in units of one card's animation. lerp is the overall progress.
    /// </summary>
    [Serializable]
    public class Shuffle
    {
        public float src;
        public float dest;
        [Tooltip("Delay the next card begin appear \n Zero: Next card appear sametime \n One: Next card appear when previour card appear complete ")]
        [Range(0, 1)]
        public float delay;
        [Range(0, 1)]
        public float lerp;
        public float duration;
        public LanvaTia.App.Sys.Math.Tween.TWEEN_FUNCTION tweenFunction = LanvaTia.App.Sys.Math.Tween.TWEEN_FUNCTION.TWEEN_FUNCTION_QUART_EASE_OUT;
    }

    /// <summary>
    /// Timing for PassCard: new cards wait timeCardUpDelay and then move for timeCardUp; held cards
    /// spread over timeCardExtend.
    /// </summary>
    [Serializable]
    public class PassCardAnim
    {
        public Vector3 offset;
        public float timeCardUp = 0.2f;
        public float timeCardUpDelay = 0.2f;
        public float timeCardExtend = 0.2f;
        public Ease ease = Ease.Linear;
    }

    [Serializable]
    public class SmoothAnim
    {
        public float time = 0.2f;
        public Ease ease = Ease.Linear;
    }

    /// <summary>
    /// angle is written by SortCell, and pos and euler by EstimateCellPosition; View reads the card
    /// view held by the cell's FanCellView.
    /// </summary>
    [Serializable]
    public class FanCell
    {
        public float angle;
        public float globalY;
        public FanCellView go;
        public FanConfig.CardSize cardSize;
        public Vector3 pos;
        public Vector3 euler;

        public CardView View
        {
            get
            {
                return go.cardView;
            }
        }
    }
}
