/*
 * Keeps a scrolling list of any length on a small pool of recycled item objects inside a
 * ScrollRect content, with optional wrap-around and page snapping. Load, or Start with the
 * inspector count, sizes the content for every item, creates or reuses about one screen of
 * children plus two, and places them; RePositionScrollView then settles the first page. Each
 * ScrollRect value change compares the head and tail children with world-space bounds outside the
 * viewport, moves the child that left to the other end, shifts the data indices and raises
 * OnItemChanged so the caller refills it. With snapping on, the drag handlers choose a page,
 * LateUpdate eases the content there, and an optional pass scales and fades children by distance
 * from a centre point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Hearts.UI.ScrollableView
{
    /// <summary>
    /// To use this, attach this script to Scrollview and attach your prefad to _itemTemplate
    /// Use Load() to load your content with 2 parameters:
    /// startPage = start page (index)
    /// itemCount = how many item you want to add to scrollview
    /// OnItemChanged is invoked when an item change (position scroll). Use this to set your content
    /// </summary>
    [ExecuteInEditMode]
    [RequireComponent (typeof (ScrollRect))]
    [AddComponentMenu ("UI/Infinity Scroll View")]
    public class InfinityScrollView : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        /// <summary>
        /// Axis along which items are laid out and recycled; it chooses whether width or height
        /// enters every size and position formula.
        /// </summary>
        public enum ScrollType
        {
            Horizontal,
            Vertical
        }
        /// <summary>
        /// Order in which data indices run across the screen. Horizontal layouts read only
        /// LeftToRight and RightToLeft, vertical ones only TopToBottom and BottomToTop; with a pair
        /// from different axes the direction branches set no position.
        /// </summary>
        public enum ScrollDirection
        {
            TopToBottom,
            BottomToTop,
            LeftToRight,
            RightToLeft,
        }
        /// <summary>
        /// ScrollRect whose onValueChanged drives recycling; its viewport, or its own RectTransform
        /// when no viewport is set, gives the view size.
        /// </summary>
        [Header("Linking references")]
        [Space]
        [SerializeField]
        private ScrollRect _scrollRect;
        /// <summary>
        /// Parent of all pooled items; InitPages sets its sizeDelta to the full list length, and
        /// snapping moves its localPosition.
        /// </summary>
        [SerializeField]
        private RectTransform _content;
        /// <summary>
        /// Object cloned for each new pooled child when OnCreatePage is null, or handed to
        /// OnCreatePage when it is set.
        /// </summary>
        [SerializeField]
        private GameObject _itemTemplate;
        [Space]
        [Header("Scroll type")]
        [SerializeField]
        private ScrollType _scrollType;
        [SerializeField]
        private ScrollDirection _scrollDirection;
        /// <summary>
        /// When set, Awake makes movement Unrestricted and data indices wrap modulo _totalItem;
        /// when clear, recycling stops at data index 0 and at _totalItem - 1.
        /// </summary>
        [SerializeField]
        private bool _loopable;
        [Space]
        [Header("Snap")]
        [Tooltip("Toggle on/off for snaping when scroll")]
        [SerializeField]
        private bool _enableScrollSnap;
        /// <summary>
        /// Seconds of unscaled time between drag start and release below which a release can count
        /// as a fast swipe.
        /// </summary>
        [Tooltip("How long can the swipe gesture last to regconize")]
        [SerializeField]
        private float _fastSwipeThresholdTime = 0.3f;
        /// <summary>
        /// Smallest drag distance, in content local units, for a fast swipe; the upper limit is
        /// _fastSwipeThresholdMaxDistance.
        /// </summary>
        [Tooltip("How many pixel(px) can the swipe gesture to regconize")]
        [SerializeField]
        private int _fastSwipeThresholdDistance = 100;
        /// <summary>
        /// Multiplied by Time.deltaTime to give the per-frame lerp factor used in LateUpdate.
        /// </summary>
        [Tooltip("How fast did our scroll transition between pages")]
        [SerializeField]
        private float _transitionSpeed = 10f;
        /// <summary>
        /// Distance from the current page position the content must pass at release for
        /// LerpToNearestPage to change page instead of returning.
        /// </summary>
        [Tooltip("The amount that our pages will auto transition to the next/previous page if our current page move beyond this range")]
        [SerializeField]
        private int _pageAutoTransitionOffset = 100;
        /// <summary>
        /// Content local position and unscaled time captured in OnBeginDrag and compared against in
        /// OnEndDrag.
        /// </summary>
        private Vector2 _dragStartPosition;
        private float _timeStamp;
        /// <summary>
        /// Page index last given to SetPage or LerpToPage; NextPage and PreviousPage step from it.
        /// </summary>
        private int _currentPage;
        /// <summary>
        /// While true, LateUpdate eases the content toward _lerpToPosition; SetPage and the start
        /// of a drag clear it.
        /// </summary>
        private bool _isLerp;
        private Vector2 _lerpToPosition;
        private bool _isDragging;
        /// <summary>
        /// Upper bound for a fast swipe, set by InitPages to one item width or height, so a drag
        /// longer than a whole item falls back to LerpToNearestPage.
        /// </summary>
        private float _fastSwipeThresholdMaxDistance;
        /// <summary>
        /// Anchored coordinate of the first item's centre before padding, set in InitPages and
        /// reused by SetPage and LerpToPage to find page positions.
        /// </summary>
        private float _startContainerPosition;
        [Space]
        [Header("Size & View")]
        [SerializeField]
        private Vector2 _itemSize;
        [SerializeField]
        private Vector2 _spacing;
        [Tooltip("Padding between head and tail")]
        [SerializeField]
        private float _padding;
        /// <summary>
        /// Number of data items; Load overwrites it, while Start builds from the serialized value.
        /// </summary>
        [SerializeField]
        private int _totalItem;
        /// <summary>
        /// Items visible at once; the pool holds two more than this, capped at _totalItem.
        /// </summary>
        [SerializeField]
        private int _itemOnScreen;

        [Space]
        [Header("Events")]
        public InfinityScrollEvent OnItemChanged;

        [Space]
        [Header("Debug info")]
        [SerializeField]
        private Vector3 _currentPagePosition;
        /// <summary>
        /// Children at the first and last place in layout order; recycling moves one of them to the
        /// opposite end and swaps the roles.
        /// </summary>
        [SerializeField]
        private RectTransform _headChild;
        [SerializeField]
        private RectTransform _tailChild;
        [SerializeField]
        private RectTransform _centerChild;
        /// <summary>
        /// Data indices of the head and tail children. The tail stays head plus pool size minus
        /// one, except that in loopable mode each one wraps on its own.
        /// </summary>
        [SerializeField]
        private int _currentRealHeadIndex;
        [SerializeField]
        private int _currentRealTailIndex;
        [SerializeField]
        private Vector2 _itemDistanceThreshold;
        /// <summary>
        /// When both are set, InitPages moves these markers onto the recycle bounds so the bounds
        /// can be seen in the scene.
        /// </summary>
        [SerializeField]
        private RectTransform _lowestMovePos_debug;
        [SerializeField]
        private RectTransform _highestMovePos_debug;
        /// <summary>
        /// World-space points one item beyond each viewport edge on the scroll axis; a head or tail
        /// child that passes one of them is recycled.
        /// </summary>
        private Vector3 _lowestPosition;
        private Vector3 _highestPosition;

        /// <summary>
        /// Optional factory that receives _itemTemplate and returns the new child; when null,
        /// InitPages clones the template with Instantiate.
        /// </summary>
        public ScrollViewPageCreate OnCreatePage;
        [Header("Scroll animation for snap scroll")]
        [SerializeField]
        private RectTransform _centeredItemPosition_oject;
        [SerializeField]
        private RectTransform _rightItemPosition_oject;
        [SerializeField]
        private RectTransform _leftItemPosition_oject;
        [SerializeField]
        private bool _enableScrollAnimation;
        /// <summary>
        /// Scale and alpha used at the centre point (max values) and at one reference spacing or
        /// farther away (min values).
        /// </summary>
        [SerializeField]
        private float _maxScaleValue;
        [SerializeField]
        private float _minScaleValue;
        [SerializeField]
        private float _maxAlphaValue;
        [SerializeField]
        private float _minAlphaValue;
        [SerializeField]
        private Vector3 _centeredItemPosition;
        [SerializeField]
        private Vector3 _rightItemPosition;
        [SerializeField]
        private Vector3 _leftItemPosition;
        /// <summary>
        /// Scroll-axis distance from the centre reference to the left reference, times
        /// _percentageSpacing; zero turns OnUpdateChildAnimation off.
        /// </summary>
        [SerializeField]
        private float _spacingFromCenter;

        /// <summary>
        /// Previous normalized ScrollRect position; the sign of its difference from the new value
        /// decides which end may be recycled.
        /// </summary>
        [SerializeField]
        private Vector2 _lastScrollValue = Vector2.zero;
        [SerializeField]
        private bool _autoSetup = true;
        /// <summary>
        /// Sibling index of the head child inside _content. The tail is the sibling just before it,
        /// wrapping to the last sibling, after InitPages and after every recycle step.
        /// </summary>
        [SerializeField]
        private int _currentHeadIndex = -1;
        [SerializeField]
        private float _percentageSpacing = 1;

        /// <summary>
        /// Rebuilds the list for itemCount items; the layout starts from data index 0 and
        /// RePositionScrollView settles the content on page 0.
        /// </summary>
        public void Load (int  startPage, int itemCount)
        {
            _totalItem = itemCount;
            // CleanUp runs first so the old listener and children are gone before InitPages counts
            // the children it could reuse.
            CleanUp();
            InitPages();

            if (_scrollRect != null) {
                _scrollRect.onValueChanged.AddListener (OnScrollValueChange);
            }
            // Stops a settling coroutine left from Start or an earlier Load so two loops never
            // reset the same content at once.
            StopAllCoroutines();
            StartCoroutine(RePositionScrollView());
        }
        /// <summary>
        /// Removes the value listener and every child. Destroy only takes effect at the end of the
        /// frame, so DetachChildren makes childCount zero at once; without it InitPages would reuse
        /// the objects about to be destroyed.
        /// </summary>
        private void CleanUp()
        {
            if (_scrollRect != null) {
                _scrollRect.onValueChanged.RemoveListener (OnScrollValueChange);
            }

            for (int i = _content.childCount - 1; i >= 0; i--) {
                Transform child = _content.GetChild (i);
                Destroy (child.gameObject);
            }
            _content.DetachChildren();
        }
        /// <summary>
        /// Registers the recycle listener and sets the movement type: looping content must move
        /// past its bounds, so Unrestricted is forced; otherwise an Unrestricted setting is lowered
        /// to Clamped and other types are kept.
        /// </summary>
        void Awake(){
            if (_scrollRect != null) {
                _scrollRect.onValueChanged.AddListener (OnScrollValueChange);
            }

            if(_loopable){
                _scrollRect.movementType = ScrollRect.MovementType.Unrestricted;
            }else{
                if(_scrollRect.movementType == ScrollRect.MovementType.Unrestricted){
                    _scrollRect.movementType = ScrollRect.MovementType.Clamped;
                }
            }

            if (_enableScrollSnap) {
                _isDragging = false;
                _isLerp = false;
            }
        }
        /// <summary>
        /// Builds from the serialized _totalItem and then waits for RePositionScrollView; Unity
        /// runs an IEnumerator Start as a coroutine, so it may yield.
        /// </summary>
        IEnumerator Start ()
        {
            InitPages ();
            yield return RePositionScrollView ();
        }
        /// <summary>
        /// Settles the content after a build. A single item switches snapping off, uses Elastic
        /// movement and gives the content the viewport size. With snapping on, it captures the
        /// animation reference points, keeps forcing page 0 while the content drifts, and captures
        /// the points again at the end.
        /// </summary>
        IEnumerator RePositionScrollView()
        {
            if (_totalItem == 1) {
                _scrollRect.movementType = ScrollRect.MovementType.Elastic; //set to elastic to avoid scollview move to position
                _enableScrollSnap = false;
                // Same fallback as InitPages when the ScrollRect has no viewport assigned.
                var tmp = _scrollRect.viewport;
                if (tmp == null) {
                    tmp = _scrollRect.GetComponent<RectTransform>();
                }
                _content.sizeDelta = tmp.sizeDelta;
            }

            if (_enableScrollSnap) {
				 // A missing left or right reference falls back to the centre; a missing left one
				 // makes _spacingFromCenter zero, which turns the effect off. Example: centre x
				 // 400 and left x 180 with _percentageSpacing 1 give 220.
				 if (_enableScrollAnimation && _centeredItemPosition_oject != null) {
                    _centeredItemPosition = _centeredItemPosition_oject.position;
                    _leftItemPosition = _leftItemPosition_oject != null? _leftItemPosition_oject.position: _centeredItemPosition;
                    _rightItemPosition = _rightItemPosition_oject != null? _rightItemPosition_oject.position: _centeredItemPosition;
                    if (_scrollType == ScrollType.Horizontal) {
                        _spacingFromCenter = Mathf.Abs(_centeredItemPosition.x - _leftItemPosition.x);
                    } else
                    if (_scrollType == ScrollType.Vertical) {
                        _spacingFromCenter = Mathf.Abs(_centeredItemPosition.y - _leftItemPosition.y);
                    }
                    _spacingFromCenter *= _percentageSpacing;
                    OnUpdateChildAnimation ();
                }
                // Layout can move the content again in the frames after setup, so the page is set
                // back to 0 whenever the content is away from the page position during the first
                // checks. The counter grows on every check, so the loop ends after 6 checks even
                // if the content keeps moving.
                var isRepositionPage = false;
                var times = 0; //just for avoid unlimit loop
                do {
                    if (_content.localPosition != _currentPagePosition) {
                        SetPage (0);
						// The references are read again after each reset, because SetPage moves
						// the children in world space.
						if (_enableScrollAnimation && _centeredItemPosition_oject != null) {
                            _centeredItemPosition = _centeredItemPosition_oject.position;
                    _leftItemPosition = _leftItemPosition_oject != null? _leftItemPosition_oject.position: _centeredItemPosition;
                    _rightItemPosition = _rightItemPosition_oject != null? _rightItemPosition_oject.position: _centeredItemPosition;
                            if (_scrollType == ScrollType.Horizontal) {
                                _spacingFromCenter = Mathf.Abs(_centeredItemPosition.x - _leftItemPosition.x);
                            } else
                            if (_scrollType == ScrollType.Vertical) {
                                _spacingFromCenter = Mathf.Abs(_centeredItemPosition.y - _leftItemPosition.y);
                            }
                            _spacingFromCenter *= _percentageSpacing;
                            OnUpdateChildAnimation ();
                        }
                    }
                    times++;
                    if (times > 5) {
                        isRepositionPage = true;
                    } else {
                        yield return null;
                    }
                } while (!isRepositionPage);

                // Last capture after the loop, so the centre point matches the settled page.
                if (_enableScrollAnimation && _centeredItemPosition_oject != null) {
                    _centeredItemPosition = _centeredItemPosition_oject.position;
                    _leftItemPosition = _leftItemPosition_oject != null? _leftItemPosition_oject.position: _centeredItemPosition;
                    _rightItemPosition = _rightItemPosition_oject != null? _rightItemPosition_oject.position: _centeredItemPosition;
                    if (_scrollType == ScrollType.Horizontal) {
                        _spacingFromCenter = Mathf.Abs(_centeredItemPosition.x - _leftItemPosition.x);
                    } else
                    if (_scrollType == ScrollType.Vertical) {
                        _spacingFromCenter = Mathf.Abs(_centeredItemPosition.y - _leftItemPosition.y);
                    }
                    _spacingFromCenter *= _percentageSpacing;
                    OnUpdateChildAnimation ();
                }
            }
		}
        /// <summary>
        /// Sizes the content, places the pool and sets head, tail and data indices. With no content
        /// or zero items it returns at once and leaves the children untouched.
        /// </summary>
        void InitPages ()
        {
            if (_content == null) {
                return;
            }
            if (_totalItem == 0) {
                return;
            }
            var itemWidth = _itemSize.x;
            var itemHeight = _itemSize.y;
            var horizontalSpacing = _spacing.x;
            var verticalSpacing = _spacing.y;
            float containerWidth;
            float containerHeight;
            int minPosBound;
            int maxPosBounds;
            var tempViewpoint = _scrollRect.viewport;
            if (tempViewpoint == null) {
                tempViewpoint = _scrollRect.GetComponent<RectTransform>();
            }
            // Example: an 800-wide viewport in a horizontal list gives _padding 200.
            if (_enableScrollSnap) {
                if (_scrollType == ScrollType.Horizontal) {
                    _padding = tempViewpoint.sizeDelta.x * 0.25f;
                } else {
                    _padding = tempViewpoint.sizeDelta.y * 0.25f;
                }
            }
            if (_scrollType == ScrollType.Horizontal) {
                // Example: 10 items 200 wide, spacing 20 and padding 200 give 2000 + 180 + 400 =
                // 2580. The cross-axis size keeps the larger of the current content size and the
                // item size.
                containerWidth = (itemWidth * _totalItem) + horizontalSpacing * (_totalItem - 1) + _padding * 2;
                containerHeight = (int)Mathf.Max (_content.sizeDelta.y, itemHeight);
                _fastSwipeThresholdMaxDistance = itemWidth;
                _content.sizeDelta = new Vector2 (containerWidth, containerHeight);
                // Example: an 800-wide viewport and 200-wide items give local bounds -600 and 600,
                // one item past each edge; TransformPoint turns them into world points so they
                // compare with children's world positions.
                minPosBound = (int)(-tempViewpoint.sizeDelta.x * 0.5f - itemWidth);
                maxPosBounds = (int)(tempViewpoint.sizeDelta.x * 0.5f + itemWidth);

                _lowestPosition = tempViewpoint.TransformPoint (new Vector3 (minPosBound, transform.localPosition.y, transform.localPosition.z));
                _highestPosition = tempViewpoint.TransformPoint (new Vector3 (maxPosBounds, transform.localPosition.y, transform.localPosition.z));

                if (_lowestMovePos_debug != null && _highestMovePos_debug != null) {
                    _lowestMovePos_debug.position = _lowestPosition;
                    _highestMovePos_debug.position = _highestPosition;
                }

            } else {
                containerHeight = (itemHeight * _totalItem) + verticalSpacing * (_totalItem - 1) + _padding * 2;
                containerWidth = (int)Mathf.Max (_content.sizeDelta.x, itemWidth);
                _fastSwipeThresholdMaxDistance = itemHeight;
                _content.sizeDelta = new Vector2 (containerWidth, containerHeight);
                minPosBound = (int)(-tempViewpoint.sizeDelta.y * 0.5f - itemHeight);
                maxPosBounds = (int)(tempViewpoint.sizeDelta.y * 0.5f + itemHeight);

                _lowestPosition = tempViewpoint.TransformPoint (new Vector3 (transform.localPosition.x, minPosBound, transform.localPosition.z));
                _highestPosition = tempViewpoint.TransformPoint (new Vector3 (transform.localPosition.x, maxPosBounds, transform.localPosition.z));

                if (_lowestMovePos_debug != null && _highestMovePos_debug != null) {
                    _lowestMovePos_debug.position = _lowestPosition;
                    _highestMovePos_debug.position = _highestPosition;
                }
            }



            // Every existing child is hidden first; only the children the pool loop reaches are
            // shown again.
            for (int i = 0; i < _content.childCount; i++) {
                _content.GetChild (i).gameObject.SetActive (false);
            }
            // The first item is centred at the start edge of the content, measured from its
            // middle. The vertical branches use the item height here.
            _startContainerPosition = 0;
            if (_scrollType == ScrollType.Horizontal) {
                if (_scrollDirection == ScrollDirection.LeftToRight) {
                    // Example with the width above: -1290 + 100 = -1190, the centre of a first
                    // item touching the left edge of the content.
                    _startContainerPosition = (-containerWidth * 0.5f) + (itemWidth * 0.5f);
                } else if (_scrollDirection == ScrollDirection.RightToLeft) {
                    _startContainerPosition = (containerWidth * 0.5f) - (itemWidth * 0.5f);
                }
            } else {
                if (_scrollDirection == ScrollDirection.TopToBottom) {
                    _startContainerPosition = (containerHeight * 0.5f) - (itemHeight * 0.5f);
                } else if (_scrollDirection == ScrollDirection.BottomToTop) {
                    _startContainerPosition = (-containerHeight * 0.5f) + (itemHeight * 0.5f);
                }
            }
            // Pool size is _itemOnScreen + 2, no more than _totalItem. Example: 3 on screen and 10
            // items give 5; 3 on screen and 4 items give 4.
            var itemPool = _itemOnScreen + 2;
            itemPool = Mathf.Min (itemPool, _totalItem);
            var tempPos = Vector2.zero;
            //start from index 0
            if (_loopable && _totalItem > 1) {
                itemPool = Mathf.Max (3, itemPool); //need at least 3 page to make loopable
            }
            // Children past the existing count are created, existing ones are reused in sibling
            // order, so sibling i first shows data index i.
            for (int i = 0; i < itemPool; i++) {
                RectTransform item = null;
                if (i >= _content.childCount) {
                    GameObject tempClone;
                    if (OnCreatePage != null) {
                        tempClone = OnCreatePage (_itemTemplate);
                    } else {
                        tempClone = (GameObject)Instantiate (_itemTemplate);
                    }
                    // Parent is set before local position and scale are reset, so the clone sits
                    // at the content origin in content space whatever transform the template had.
                    tempClone.transform.SetParent (_content.transform);
                    tempClone.transform.localPosition = Vector3.zero;
                    tempClone.transform.localScale = Vector3.one;

                    item = tempClone.GetComponent<RectTransform> ();
                } else {
                    item = _content.GetChild (i).GetComponent<RectTransform> ();
                }


                item.gameObject.name = string.Format ("Item_[{0}]", i);

                tempPos = Vector2.zero;
                if (_scrollType == ScrollType.Horizontal) {
                    if (_scrollDirection == ScrollDirection.LeftToRight) {
                        // Example: start -1190, padding 200, width 200 and spacing 20 put item i
                        // at x = -990 + 220i, so item 2 is at -550.
                        tempPos = new Vector2 (_startContainerPosition + _padding + (i * (itemWidth + horizontalSpacing)), 0);
                    } else if (_scrollDirection == ScrollDirection.RightToLeft) {
                        tempPos = new Vector2 (_startContainerPosition - _padding - (i * (itemWidth + horizontalSpacing)), 0);
                    }
                } else {
                    if (_scrollDirection == ScrollDirection.TopToBottom) {
                        tempPos = new Vector2 (0, _startContainerPosition - _padding - (i * (itemHeight + verticalSpacing)));
                    } else if (_scrollDirection == ScrollDirection.BottomToTop) {
                        tempPos = new Vector2 (0, _startContainerPosition + _padding + (i * (itemHeight + verticalSpacing)));
                    }

                }
                item.anchoredPosition = tempPos;
                // Size is forced on both axes with the current anchors, so every pooled child
                // matches _itemSize whatever the template size.
                item.SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, itemWidth);
                item.SetSizeWithCurrentAnchors (RectTransform.Axis.Vertical, itemHeight);
                item.gameObject.SetActive (true);
                if (OnItemChanged != null) {
                    OnItemChanged.Invoke (i, item.gameObject);
                }
            }
            // Head is sibling 0 and tail the last sibling, with data indices 0 to pool size minus
            // one. With snapping on, the first child becomes the centre reference and the second
            // the right reference.
            if (_content.childCount > 0) {
                _currentHeadIndex = 0;
                _headChild = _content.GetChild (0).GetComponent<RectTransform> ();
                _tailChild = _content.GetChild (_content.childCount - 1).GetComponent<RectTransform> ();

                _currentRealHeadIndex = 0;
                _currentRealTailIndex = _currentRealHeadIndex + _content.childCount - 1;
                if (_enableScrollSnap) {
                    _centeredItemPosition_oject = _headChild;
                    if (_content.childCount > 1) {
                        _rightItemPosition_oject = _content.GetChild (1).GetComponent<RectTransform> ();
                    } else {
                        _rightItemPosition_oject = null;
                    }
                    _leftItemPosition_oject = null;
                }

            }
            // Looping: the last sibling is moved one step before the first so an item exists on
            // both sides of data index 0. Example with 5 children and 10 items: sibling 4 becomes
            // the head with data index 9, sibling 3 becomes the tail with data index 3, and
            // OnItemChanged refills sibling 4 as item 9.
            if (_loopable && _content.childCount > 1) {
                _currentHeadIndex--;
                if (_currentHeadIndex < 0) {
                    _currentHeadIndex = _content.childCount - 1;
                }
                var tmpIndex = _currentHeadIndex - 1;
                if (tmpIndex < 0) {
                    tmpIndex = _content.childCount - 1;
                }
                var tempHeadChild = _headChild;
                _headChild = _tailChild;
                _tailChild = _content.GetChild (tmpIndex).GetComponent<RectTransform> ();

                // The step is chosen by _scrollDirection alone, so it runs along the axis that
                // direction belongs to.
                if (_scrollDirection == ScrollDirection.LeftToRight) {
                    _headChild.anchoredPosition = new Vector2 (tempHeadChild.anchoredPosition.x - (_itemSize.x + _spacing.x), tempHeadChild.anchoredPosition.y);
                } else if (_scrollDirection == ScrollDirection.RightToLeft) {
                    _headChild.anchoredPosition = new Vector2 (tempHeadChild.anchoredPosition.x + _itemSize.x + _spacing.x, tempHeadChild.anchoredPosition.y);
                } else if (_scrollDirection == ScrollDirection.TopToBottom) {
                    _headChild.anchoredPosition = new Vector2 (tempHeadChild.anchoredPosition.x, tempHeadChild.anchoredPosition.y + _itemSize.y + _spacing.y);
                } else if (_scrollDirection == ScrollDirection.BottomToTop) {
                    _headChild.anchoredPosition = new Vector2 (tempHeadChild.anchoredPosition.x, tempHeadChild.anchoredPosition.y - (_itemSize.y + _spacing.y));
                }
                _currentRealHeadIndex--;
                _currentRealTailIndex--;
                if (_currentRealHeadIndex < 0) {
                    _currentRealHeadIndex = _totalItem - 1;
                }
                if (_currentRealTailIndex < 0) {
                    _currentRealTailIndex = _totalItem - 1;
                }

                if (OnItemChanged != null) {
                    OnItemChanged.Invoke (_currentRealHeadIndex, _headChild.gameObject);
                }
                if (_enableScrollSnap) {
                    _leftItemPosition_oject = _headChild;
                }

            }
            // Stores the content position for page 0, the negated anchored position of item 0, for
            // RePositionScrollView to compare against.
            if (_enableScrollSnap) {

                var tmpPos = Vector2.zero;
                var tmpPos2 = Vector3.zero;

                if (_scrollType == ScrollType.Horizontal) {
                    if (_scrollDirection == ScrollDirection.LeftToRight) {
                        tmpPos = new Vector2 (_startContainerPosition + _padding, 0);
                    } else if (_scrollDirection == ScrollDirection.RightToLeft) {
                        tmpPos = new Vector2 (_startContainerPosition - _padding, 0);
                    }
                    tmpPos2 = new Vector3 (-tmpPos.x, _content.localPosition.y, _content.localPosition.z);
                } else {
                    if (_scrollDirection == ScrollDirection.TopToBottom) {
                        tmpPos = new Vector2 (0, _startContainerPosition - _padding);
                    } else if (_scrollDirection == ScrollDirection.BottomToTop) {
                        tmpPos = new Vector2 (0, _startContainerPosition + _padding);
                    }
                    tmpPos2 = new Vector3 (_content.localPosition.x, -tmpPos.y, _content.localPosition.z);
                }
                _currentPagePosition = tmpPos2;

            }

        }
        /// <summary>
        /// Scales and fades each child by its world distance from the centre point on the scroll
        /// axis. Mathf.Lerp clamps t to 0..1, so children one spacing or farther away get the min
        /// values. Example: spacing 220 and a child 110 away give t 0.5, halfway between max and
        /// min. A CanvasGroup is added to a child that has none.
        /// </summary>
        void OnUpdateChildAnimation () {
            if (_spacingFromCenter == 0) {
                return;
            }
            foreach (Transform child in _content.transform) {
                var tmpSpacing = 0f;
                if (_scrollType == ScrollType.Horizontal) {
                    tmpSpacing = Mathf.Abs(child.position.x - _centeredItemPosition.x);
                } else
                if (_scrollType == ScrollType.Vertical) {
                    tmpSpacing = Mathf.Abs(child.position.y - _centeredItemPosition.y);
                }
                var scaleValue = tmpSpacing / _spacingFromCenter;
                scaleValue = Mathf.Lerp (_maxScaleValue, _minScaleValue, scaleValue);
                child.localScale = Vector3.one * scaleValue;

                var valueAlpha = tmpSpacing / _spacingFromCenter;
                valueAlpha = Mathf.Lerp (_maxAlphaValue, _minAlphaValue, valueAlpha);
                var canvas = child.GetComponent<CanvasGroup>();
                if (canvas == null) {
                    canvas = child.gameObject.AddComponent<CanvasGroup>();
                }
                canvas.alpha = valueAlpha;
            }
        }
        /// <summary>
        /// Listener for ScrollRect.onValueChanged; it does nothing until InitPages has set head and
        /// tail. At most one child is moved per call, then the value is stored for the next
        /// comparison and the animation pass runs.
        /// </summary>
        void OnScrollValueChange (Vector2 value)
        {
            if (_headChild == null || _tailChild == null) {
                return;
            }
            if (_scrollType == ScrollType.Horizontal) {
                OnScrollHorizontal (value);
            } else {
                OnScrollVertical (value);
            }
            _lastScrollValue = value;
			OnUpdateChildAnimation();
        }
        void OnScrollHorizontal (Vector2 value)
        {
            if (_scrollDirection == ScrollDirection.LeftToRight) {
                OnScrollHorizontalLeftToRight (value);
            } else if (_scrollDirection == ScrollDirection.RightToLeft) {
                OnScrollHorizontalRightToLeft (value);
            }
        }
        /// <summary>
        /// Left to right: data indices rise to the right. A falling normalized x means the content
        /// moved right, so a tail past the right bound moves one step left of the head as the
        /// previous index; otherwise a head past the left bound moves one step right of the tail as
        /// the next index.
        /// </summary>
        void OnScrollHorizontalLeftToRight (Vector2 value)
        {
            if ((_lastScrollValue.x - value.x) > 0) {
                if (_tailChild.position.x > _highestPosition.x) {
                    //if loopable = false, we should stop scroll when at first item or last item
                    if (!_loopable && _currentRealHeadIndex == 0) {
                        return;
                    }
                    // Example with 5 children and head sibling 0: the head becomes sibling 4, the
                    // old tail, and the new tail is sibling 3.
                    _currentHeadIndex--;
                    if (_currentHeadIndex < 0) {
                        _currentHeadIndex = _content.childCount - 1;
                    }
                    var tmpIndex = _currentHeadIndex - 1;
                    if (tmpIndex < 0) {
                        tmpIndex = _content.childCount - 1;
                    }
                    var tempHeadChild = _headChild;
                    _headChild = _tailChild;
                    _tailChild = _content.GetChild (tmpIndex).GetComponent<RectTransform> ();
                    _headChild.anchoredPosition = new Vector2 (tempHeadChild.anchoredPosition.x - (_itemSize.x + _spacing.x), tempHeadChild.anchoredPosition.y);

                    //current index
                    _currentRealHeadIndex--;
                    _currentRealTailIndex--;

                    // Only looping wraps; without it the early return above keeps the head index
                    // from going below 0.
                    if (_loopable) {
                        if (_currentRealHeadIndex < 0) {
                            _currentRealHeadIndex = _totalItem - 1;
                        }
                        if (_currentRealTailIndex < 0) {
                            _currentRealTailIndex = _totalItem - 1;
                        }
                    }

                    // The caller receives the new head's data index and is expected to refill that
                    // object.
                    if (OnItemChanged != null) {
                        OnItemChanged.Invoke (_currentRealHeadIndex, _headChild.gameObject);
                    }
                }
            }
            else {
                if (_headChild.position.x < _lowestPosition.x) {
                    // Without looping, movement stops once the last data item is already the tail.
                    if (!_loopable && _currentRealTailIndex == _totalItem - 1) {
                        return;
                    }
                    // Example with 5 children and head sibling 4: the head wraps to sibling 0 and
                    // the old head, sibling 4, becomes the tail.
                    _currentHeadIndex++;

                    if (_currentHeadIndex >= _content.childCount) {
                        _currentHeadIndex = 0;
                    }
                    var tempTailChild = _tailChild;
                    _tailChild = _headChild;
                    _headChild = _content.GetChild (_currentHeadIndex).GetComponent<RectTransform> ();
                    _tailChild.anchoredPosition = new Vector2 (tempTailChild.anchoredPosition.x + _itemSize.x + _spacing.x, tempTailChild.anchoredPosition.y);

                    //current index
                    _currentRealHeadIndex++;
                    _currentRealTailIndex++;
                    if (_loopable) {
                        if (_currentRealHeadIndex >= _totalItem) {
                            _currentRealHeadIndex = 0;
                        }
                        if (_currentRealTailIndex >= _totalItem) {
                            _currentRealTailIndex = 0;
                        }
                    }

                    // The caller receives the new tail's data index and refills that object.
                    if (OnItemChanged != null) {
                        OnItemChanged.Invoke (_currentRealTailIndex, _tailChild.gameObject);
                    }

                }
            }
        }


        /// <summary>
        /// Right to left: the same recycling mirrored, with data indices rising to the left. A
        /// falling normalized x moves the content right, so the head, which sits on the right,
        /// passing the right bound moves one step left of the tail as the next index.
        /// </summary>
        void OnScrollHorizontalRightToLeft (Vector2 value)
        {
            if ((_lastScrollValue.x - value.x) > 0) {
                if (_headChild.position.x > _highestPosition.x) {
                    //if loopable = false, we should stop scroll when at first item or last item
                    if (!_loopable && _currentRealTailIndex == _totalItem - 1) {
                        return;
                    }
                    _currentHeadIndex++;
                    if (_currentHeadIndex >= _content.childCount) {
                        _currentHeadIndex = 0;
                    }
                    var tempTailChild = _tailChild;
                    _tailChild = _headChild;
                    _headChild = _content.GetChild (_currentHeadIndex).GetComponent<RectTransform> ();
                    _tailChild.anchoredPosition = new Vector2 (tempTailChild.anchoredPosition.x - (_itemSize.x + _spacing.x), tempTailChild.anchoredPosition.y);

                    //current index
                    _currentRealHeadIndex++;
                    _currentRealTailIndex++;

                    if (_loopable) {
                        if (_currentRealHeadIndex >= _totalItem) {
                            _currentRealHeadIndex = 0;
                        }
                        if (_currentRealTailIndex >= _totalItem) {
                            _currentRealTailIndex = 0;
                        }
                    }

                    if (OnItemChanged != null) {
                        OnItemChanged.Invoke (_currentRealTailIndex, _tailChild.gameObject);
                    }
                }
            }
            else {
                // Content moving left: a tail past the left bound moves one step right of the head
                // and takes the previous data index.
                if (_tailChild.position.x < _lowestPosition.x) {
                    if (!_loopable && _currentRealHeadIndex == 0) {
                        return;
                    }
                    _currentHeadIndex--;

                    if (_currentHeadIndex < 0) {
                        _currentHeadIndex = _content.childCount - 1;
                    }
                    var tmpIndex = _currentHeadIndex - 1;
                    if (tmpIndex < 0) {
                        tmpIndex = _content.childCount - 1;
                    }
                    var tempHeadChild = _headChild;
                    _headChild = _tailChild;
                    _tailChild = _content.GetChild (tmpIndex).GetComponent<RectTransform> ();
                    _headChild.anchoredPosition = new Vector2 (tempHeadChild.anchoredPosition.x + _itemSize.x + _spacing.x, tempHeadChild.anchoredPosition.y);

                    //current index
                    _currentRealHeadIndex--;
                    _currentRealTailIndex--;
                    if (_loopable) {
                        if (_currentRealHeadIndex < 0) {
                            _currentRealHeadIndex = _totalItem - 1;
                        }
                        if (_currentRealTailIndex < 0) {
                            _currentRealTailIndex = _totalItem - 1;
                        }
                    }
                    if (OnItemChanged != null) {
                        OnItemChanged.Invoke (_currentRealHeadIndex, _headChild.gameObject);
                    }

                }
            }
        }
        /// <summary>
        /// Sends vertical scrolling to the handler for the chosen direction; horizontal directions
        /// do nothing here.
        /// </summary>
        void OnScrollVertical (Vector2 value)
        {
            if (_scrollDirection == ScrollDirection.TopToBottom) {
                OnScrollVerticalTopToBottom (value);
            } else if (_scrollDirection == ScrollDirection.BottomToTop) {
                OnScrollVerticalBottomToTop (value);
            }
        }
        /// <summary>
        /// Top to bottom: data indices rise downward. A falling normalized y moves the items up, so
        /// a head past the upper bound goes one step below the tail as the next index; otherwise a
        /// tail past the lower bound goes one step above the head as the previous index.
        /// </summary>
        void OnScrollVerticalTopToBottom (Vector2 value)
        {
            if ((_lastScrollValue.y - value.y) > 0) {
                if (_headChild.position.y > _highestPosition.y) {
                    //if loopable = false, we should stop scroll when at first item or last item
                    if (!_loopable && _currentRealTailIndex == _totalItem - 1) {
                        return;
                    }
                    _currentHeadIndex++;
                    if (_currentHeadIndex >= _content.childCount) {
                        _currentHeadIndex = 0;
                    }
                    var tempTailChild = _tailChild;
                    _tailChild = _headChild;
                    _headChild = _content.GetChild (_currentHeadIndex).GetComponent<RectTransform> ();
                    _tailChild.anchoredPosition = new Vector2 (tempTailChild.anchoredPosition.x, tempTailChild.anchoredPosition.y - (_itemSize.y + _spacing.y));

                    //current index
                    _currentRealHeadIndex++;
                    _currentRealTailIndex++;

                    if (_loopable) {
                        if (_currentRealHeadIndex >= _totalItem) {
                            _currentRealHeadIndex = 0;
                        }
                        if (_currentRealTailIndex >= _totalItem) {
                            _currentRealTailIndex = 0;
                        }
                    }

                    if (OnItemChanged != null) {
                        OnItemChanged.Invoke (_currentRealTailIndex, _tailChild.gameObject);
                    }
                }
            }
            else {
                if (_tailChild.position.y < _lowestPosition.y) {
                    if (!_loopable && _currentRealHeadIndex == 0) {
                        return;
                    }
                    _currentHeadIndex--;

                    if (_currentHeadIndex < 0) {
                        _currentHeadIndex = _content.childCount - 1;
                    }
                    var tmpIndex = _currentHeadIndex - 1;
                    if (tmpIndex < 0) {
                        tmpIndex = _content.childCount - 1;
                    }
                    var tempHeadChild = _headChild;
                    _headChild = _tailChild;
                    _tailChild = _content.GetChild (tmpIndex).GetComponent<RectTransform> ();
                    _headChild.anchoredPosition = new Vector2 (tempHeadChild.anchoredPosition.x, tempHeadChild.anchoredPosition.y + _itemSize.y + _spacing.y);

                    //current index
                    _currentRealHeadIndex--;
                    _currentRealTailIndex--;
                    if (_loopable) {
                        if (_currentRealHeadIndex < 0) {
                            _currentRealHeadIndex = _totalItem - 1;
                        }
                        if (_currentRealTailIndex < 0) {
                            _currentRealTailIndex = _totalItem - 1;
                        }
                    }
                    if (OnItemChanged != null) {
                        OnItemChanged.Invoke (_currentRealHeadIndex, _headChild.gameObject);
                    }

                }
            }
        }
        /// <summary>
        /// Bottom to top: data indices rise upward, so a falling normalized y sends a tail past the
        /// upper bound to one step below the head as the previous index; the other branch moves a
        /// head past the lower bound above the tail as the next index.
        /// </summary>
        void OnScrollVerticalBottomToTop (Vector2 value)
        {
            if ((_lastScrollValue.y - value.y) > 0) {
                if (_tailChild.position.y > _highestPosition.y) {
                    //if loopable = false, we should stop scroll when at first item or last item
                    if (!_loopable && _currentRealHeadIndex == 0) {
                        return;
                    }
                    _currentHeadIndex--;
                    if (_currentHeadIndex < 0) {
                        _currentHeadIndex = _content.childCount - 1;
                    }
                    var tmpIndex = _currentHeadIndex - 1;
                    if (tmpIndex < 0) {
                        tmpIndex = _content.childCount - 1;
                    }
                    var tempHeadChild = _headChild;
                    _headChild = _tailChild;
                    _tailChild = _content.GetChild (tmpIndex).GetComponent<RectTransform> ();
                    _headChild.anchoredPosition = new Vector2 (tempHeadChild.anchoredPosition.x, tempHeadChild.anchoredPosition.y - (_itemSize.y + _spacing.y));

                    //current index
                    _currentRealHeadIndex--;
                    _currentRealTailIndex--;
                    if (_loopable) {
                        if (_currentRealHeadIndex < 0) {
                            _currentRealHeadIndex = _totalItem - 1;
                        }
                        if (_currentRealTailIndex < 0) {
                            _currentRealTailIndex = _totalItem - 1;
                        }
                    }
                    if (OnItemChanged != null) {
                        OnItemChanged.Invoke (_currentRealHeadIndex, _headChild.gameObject);
                    }
                }
            }
            else {
                if (_headChild.position.y < _lowestPosition.y) {
                    if (!_loopable && _currentRealTailIndex == _totalItem - 1) {
                        return;
                    }
                    _currentHeadIndex++;

                    if (_currentHeadIndex >= _content.childCount) {
                        _currentHeadIndex = 0;
                    }
                    var tempTailChild = _tailChild;
                    _tailChild = _headChild;
                    _headChild = _content.GetChild (_currentHeadIndex).GetComponent<RectTransform> ();
                    _tailChild.anchoredPosition = new Vector2 (tempTailChild.anchoredPosition.x, tempTailChild.anchoredPosition.y + _itemSize.y + _spacing.y);

                    //current index
                    _currentRealHeadIndex++;
                    _currentRealTailIndex++;
                    if (_loopable) {
                        if (_currentRealHeadIndex >= _totalItem) {
                            _currentRealHeadIndex = 0;
                        }
                        if (_currentRealTailIndex >= _totalItem) {
                            _currentRealTailIndex = 0;
                        }
                    }

                    if (OnItemChanged != null) {
                        OnItemChanged.Invoke (_currentRealTailIndex, _tailChild.gameObject);
                    }

                }
            }
        }
        /// <summary>
        /// Snap mode only: cancels a running page lerp so the drag takes over, and records the
        /// start position and unscaled time, which ignores Time.timeScale.
        /// </summary>
        public void OnBeginDrag (PointerEventData eventData)
        {
            if (!_enableScrollSnap) {
                return;
            }
            _isLerp = false;
            _isDragging = true;
            _dragStartPosition = _content.localPosition;
            _timeStamp = Time.unscaledTime;
        }
        /// <summary>
        /// Starts drag tracking when OnBeginDrag has not, so OnEndDrag has a start position and
        /// time for this drag.
        /// </summary>
        public void OnDrag (PointerEventData eventData)
        {
            if (!_enableScrollSnap) {
                return;
            }

            if (!_isDragging) {
                OnBeginDrag (eventData);
            }
        }

        /// <summary>
        /// Chooses the snap target on release. Horizontal distance is start minus end and vertical
        /// is end minus start, so in LeftToRight and TopToBottom a positive value means movement
        /// toward later items.
        /// </summary>
        public void OnEndDrag (PointerEventData eventData)
        {
            if (!_enableScrollSnap) {
                return;
            }
            _isDragging = false;
            var tmpDragDistance = 0f;
            if (_scrollType == ScrollType.Horizontal) {
                tmpDragDistance = _dragStartPosition.x - _content.localPosition.x;
            } else {
                tmpDragDistance = - _dragStartPosition.y + _content.localPosition.y;
            }

            var distance = Mathf.Abs (tmpDragDistance);
            // Fast swipe: quicker than the time limit and between the minimum distance and one
            // item size. Example: 0.2 s and 150 units with limits 0.3 s, 100 and 200 turn one
            // page. Velocity is zeroed so ScrollRect inertia does not move the content against the
            // lerp.
            if (Time.unscaledTime - _timeStamp < _fastSwipeThresholdTime &&
                    distance >= _fastSwipeThresholdDistance &&
                    distance < _fastSwipeThresholdMaxDistance) {
                _scrollRect.velocity = Vector2.zero;
                _isLerp = true;
                if (_scrollDirection == ScrollDirection.LeftToRight || _scrollDirection == ScrollDirection.TopToBottom) {
                    if (tmpDragDistance >= 0) {
                        NextPage ();
                    } else {
                        PreviousPage ();
                    }
                } else {
                    if (tmpDragDistance >= 0) {
                        PreviousPage ();
                    } else {
                        NextPage ();
                    }
                }
                return;
            }
            // Slower drags, or ones of a whole item or more, snap by position instead.
            LerpToNearestPage ();
        }
        /// <summary>
        /// Eases the content toward the target each frame by the fraction _transitionSpeed ×
        /// deltaTime of the gap, about a sixth at speed 10 and 60 fps; within 0.1 units it lands
        /// exactly and stops.
        /// </summary>
        void LateUpdate ()
        {
            if (!_enableScrollSnap) {
                return;
            }
            if (_isLerp) {
                //on lerp
                _content.localPosition = Vector3.Lerp (_content.localPosition, _lerpToPosition, _transitionSpeed * Time.deltaTime);
                var diff = Vector3.Distance (_content.localPosition, _lerpToPosition);
                if (diff < 0.1f) {
                    _isLerp = false;
                    _content.localPosition = _lerpToPosition;
                }
            }
        }
        /// <summary>
        /// Jumps to a page at once: the content moves by the negated anchored position of item
        /// index on the scroll axis only, and any lerp stops. Example: item 0 at x -990 puts the
        /// content at x 990.
        /// </summary>
        public void SetPage (int index)
        {
            var itemWidth = _itemSize.x;
            var itemHeight = _itemSize.y;
            var horizontalSpacing = _spacing.x;
            var verticalSpacing = _spacing.y;
            var tmpPos = Vector2.zero;
            var tmpPos2 = Vector3.zero;
            if (_scrollType == ScrollType.Horizontal) {
                if (_scrollDirection == ScrollDirection.LeftToRight) {
                    tmpPos = new Vector2 (_startContainerPosition + _padding + (index * (itemWidth + horizontalSpacing)), 0);
                } else if (_scrollDirection == ScrollDirection.RightToLeft) {
                    tmpPos = new Vector2 (_startContainerPosition - _padding - (index * (itemWidth + horizontalSpacing)), 0);
                }
                tmpPos2 = new Vector3 (-tmpPos.x, _content.localPosition.y, _content.localPosition.z);
            } else {
                if (_scrollDirection == ScrollDirection.TopToBottom) {
                    tmpPos = new Vector2 (0, _startContainerPosition - _padding - (index * (itemHeight + verticalSpacing)));
                } else if (_scrollDirection == ScrollDirection.BottomToTop) {
                    tmpPos = new Vector2 (0, _startContainerPosition + _padding + (index * (itemHeight + verticalSpacing)));
                }
                tmpPos2 = new Vector3 (_content.localPosition.x, -tmpPos.y, _content.localPosition.z);
            }
            _currentPagePosition = tmpPos2;
            _content.localPosition = tmpPos2;
            _currentPage = index;
            _isLerp = false;
        }
        /// <summary>
        /// Same target as SetPage but eased by LateUpdate; _currentPage and _currentPagePosition
        /// change at once, so the next drag or snap measures from the target.
        /// </summary>
        public void LerpToPage (int index)
        {
            
            var itemWidth = _itemSize.x;
            var itemHeight = _itemSize.y;
            var horizontalSpacing = _spacing.x;
            var verticalSpacing = _spacing.y;
            var tmpPos = Vector2.zero;
            var tmpPos2 = Vector3.zero;
            if (_scrollType == ScrollType.Horizontal) {
                if (_scrollDirection == ScrollDirection.LeftToRight) {
                    tmpPos = new Vector2 (_startContainerPosition + _padding + (index * (itemWidth + horizontalSpacing)), 0);
                } else if (_scrollDirection == ScrollDirection.RightToLeft) {
                    tmpPos = new Vector2 (_startContainerPosition - _padding - (index * (itemWidth + horizontalSpacing)), 0);
                }
                tmpPos2 = new Vector3 (-tmpPos.x, _content.localPosition.y, _content.localPosition.z);
            } else {
                if (_scrollDirection == ScrollDirection.TopToBottom) {
                    tmpPos = new Vector2 (0, _startContainerPosition - _padding - (index * (itemHeight + verticalSpacing)));
                } else if (_scrollDirection == ScrollDirection.BottomToTop) {
                    tmpPos = new Vector2 (0, _startContainerPosition + _padding + (index * (itemHeight + verticalSpacing)));
                }
                tmpPos2 = new Vector3 (_content.localPosition.x, -tmpPos.y, _content.localPosition.z);
            }

            _currentPagePosition = tmpPos2;
            _lerpToPosition = tmpPos2;
            _currentPage = index;
            _isLerp = true;
        }
        /// <summary>
        /// Lerps one page forward from _currentPage.
        /// </summary>
        public void NextPage ()
        {
            LerpToPage (_currentPage + 1);
        }

        /// <summary>
        /// Lerps one page back from _currentPage.
        /// </summary>
        public void PreviousPage ()
        {
            LerpToPage (_currentPage - 1);
        }

        /// <summary>
        /// Compares the content with the current page position. Within _pageAutoTransitionOffset it
        /// eases back to the same page; beyond it, it moves one page by the sign. Example:
        /// LeftToRight, offset 100 and diff.x -150 mean the content moved left, so the next page.
        /// </summary>
        private void LerpToNearestPage ()
        {
            Vector3 posCompare = _currentPagePosition;
            Vector3 diff = _content.localPosition - posCompare;
            if (_scrollType == ScrollType.Horizontal) {
                if (Mathf.Abs (diff.x) > _pageAutoTransitionOffset) {
                    if (_scrollDirection == ScrollDirection.LeftToRight) {
                        if (diff.x <= 0) {
                            NextPage();
                        } else {
                            PreviousPage ();
                        }
                    } else if (_scrollDirection == ScrollDirection.RightToLeft) {
                        if (diff.x <= 0) {
                            PreviousPage();
                        } else {
                            NextPage ();
                        }
                    }
                } else {
                    LerpToPage (_currentPage);
                }
            } else {
                // Vertical case: for TopToBottom a positive diff.y means the content moved up,
                // toward later items, so the next page.
                if (Mathf.Abs (diff.y) > _pageAutoTransitionOffset) {
                    if (_scrollDirection == ScrollDirection.TopToBottom) {
                        if (diff.y >= 0) {
                            NextPage ();
                        } else {
                            PreviousPage ();
                        }
                    }else if (_scrollDirection == ScrollDirection.BottomToTop) {
                        if (diff.y >= 0) {
                            PreviousPage ();
                        } else {
                            NextPage ();
                        }
                    }
                } else {
                    LerpToPage (_currentPage);
                }
            }
        }
    }

}
