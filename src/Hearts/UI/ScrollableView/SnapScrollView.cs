/*
 * Turns a ScrollRect into a paged view that snaps to whole pages along one axis. InitPages lays
 * out fixed-size pages in the content rect, reusing existing children or creating new ones from a
 * template, and records for each page the content position that brings it into view. While the
 * user drags, the ScrollRect moves the content as usual. When the drag ends, OnEndDrag picks the
 * next, previous or same page, either from a quick swipe or from how far the content has moved.
 * LerpToPage then sets a target that LateUpdate eases toward each frame, while SetPage jumps
 * straight to it. Both report the page number through _onPageNumberChanged, and _onPageChanged
 * fires only once an eased move settles.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Hearts.UI.ScrollableView
{
	
	/// <summary>
	/// Raised with a page index and that page's GameObject, for page setup, refresh and settled
	/// page changes.
	/// </summary>
	[System.Serializable]
	public class SnapScrollEvent : UnityEvent<int, GameObject>
	{
	}

	/// <summary>
	/// Raised with the current page index and the total page count whenever the current page is
	/// set.
	/// </summary>
	[System.Serializable]
	public class SnallScrollPageChangeEvent : UnityEvent<int, int>
	{
	}

	[RequireComponent(typeof(ScrollRect))]
	[AddComponentMenu("UI/Snap Scroll View")]
	public class SnapScrollView : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		public enum ScrollDirection
		{
			Horizontal, Vertial
		}

		#region Editor Configuration

		[Header("Transition")]

		[Tooltip("How long can the swipe gesture last to regconize")]
		[SerializeField]
		private float _fastSwipeThresholdTime = 0.3f;

		[Tooltip("How many pixel(px) can the swipe gesture to regconize")]
		[SerializeField]
		private int _fastSwipeThresholdDistance = 100;

		[Tooltip("How fast did our scroll transition between pages")]
		[SerializeField]
		private float _transitionSpeed = 10.0f;

		/// <summary>
		/// Compared against how far the content sits from the current page's position along the
		/// scroll axis, in content local units; beyond it a slow drag moves one page instead of
		/// snapping back.
		/// </summary>
		[Tooltip("The amount that our pages will auto transition to the next/previous page if our current page move beyond this range")]
		[SerializeField]
		private int _pageAutoTransitionOffset = 100;

		[Tooltip("The direction of our scroll , this variable will modified behaviour of scroll rect itself")]
		[SerializeField]
		private ScrollDirection _direction;

		[Tooltip("Which page did we want to show first?")]
		[SerializeField]
		private int _startPage;

		[Tooltip("Total pages we will have")]
		[SerializeField]
		private int _pageCount;

		[Tooltip("The space between pages")]
		[SerializeField]
		private Vector2 _gaps;

		[SerializeField]
		private Vector2 _pageSize;

		[SerializeField]
		private GameObject _pageTemplate;
       
        [SerializeField]
		public SnapScrollEvent _onInitialPage;
        
        [SerializeField] 
		public SnapScrollEvent _onRefreshPage;

        [SerializeField] 
		public SnapScrollEvent _onPageChanged;
        
        [SerializeField]
		public SnallScrollPageChangeEvent _onPageNumberChanged;
		public ScrollViewPageCreate OnCreatePage;
		/// <summary>
		/// Upper limit for a fast swipe, set to the page width or height in InitPages; a quick drag
		/// of a full page or more is treated as a slow drag instead.
		/// </summary>
		int _fastSwipeThresholdMaxDistance;

		#endregion

		#region Private Properties

		private ScrollRect _scrollRect;
		private RectTransform _scrollRectRect;
		private RectTransform _containerRect;
		private int _currentPage;

		private bool _isLerp;
		private Vector2 _lerpToPosition;

		/// <summary>
		/// Content local position that shows each page, indexed by page number; filled by InitPages
		/// and read by every page move.
		/// </summary>
		private List<Vector3> _pagePositions;

		private bool _isDragging;
		/// <summary>
		/// Unscaled time, so the swipe timing ignores Time.timeScale.
		/// </summary>
		private float _timeStamp;		// Time at the start of drag

		private Vector2 _dragStartPosition;

		private bool _showPageSelection;
		private int _previousPageSelectionIndex;
		private List<Image> _pageSelectionImages;
		/// <summary>
		/// Guards Initialize, which both Awake and Start call, so setup runs only once.
		/// </summary>
		private bool _isInitialize;

		#endregion

		public int PageCount { get { return _pageCount; } }
        #region Monobehavior Functions

        void Awake()
		{
			Initialize();
		}

        // Use this for initialization
        void Start()
		{
			Initialize();
		}

        private void Initialize()
        {
			if (_isInitialize)
				return;

			_isInitialize = true;

			if (_startPage < 0 )
				_startPage = 0;

            _scrollRect = GetComponent<ScrollRect>();
            _scrollRectRect = _scrollRect.GetComponent<RectTransform>();
            _containerRect = _scrollRect.content;

            _isLerp = false;
            _isDragging = false;

            _scrollRect.horizontal = _direction == ScrollDirection.Horizontal;
            _scrollRect.vertical = _direction == ScrollDirection.Vertial;
            
            // With no pages there are no positions to jump to, so layout and SetPage are skipped
            // until Load supplies a count.
            if (_pageCount == 0)
              return;
            
            InitPages();
            SetPage(_startPage);
        }

		/// <summary>
		/// Rebuilds the view for a new page count: CleanUp destroys every existing child so
		/// InitPages creates all pages afresh, then the view jumps to startPage, clamped to the
		/// valid range.
		/// </summary>
		public void Load(int startPage, int pageCount)
		{
			_pageCount = pageCount;
			CleanUp();
			InitPages();
			SetPage(startPage);
		}

		void CleanUp()
		{
			for (int i = _containerRect.childCount - 1; i >= 0; i--)
			{
				var child = _containerRect.GetChild(i);
				// Destroy only takes effect at the end of the frame, so the child is detached
				// first to make childCount drop at once; otherwise InitPages would reuse children
				// that are about to vanish.
				child.SetParent(null, false);
				GameObject.Destroy(child.gameObject);
			}
		}

        void InitPages()
        {
            int pageWidth = (int)_pageSize.x;
            int pageHeight = (int)_pageSize.y;
            int gapX = (int)_gaps.x;
            int gapY = (int)_gaps.y;

            int containerWidth = 0;
            int containerHeight = 0;

            _pagePositions = new List<Vector3>(_pageCount);

            if (_direction == ScrollDirection.Horizontal)
            {
                // With pageWidth 100, gapX 20 and 3 pages, this is 100*4 + 20*3 = 460.
                containerWidth = (pageWidth) * (_pageCount + 1) + (gapX * _pageCount);
                containerHeight = (int)_containerRect.sizeDelta.y;

                _fastSwipeThresholdMaxDistance = pageWidth;
                _containerRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, containerWidth);

                _scrollRect.horizontalNormalizedPosition = 0;
            }
            else
            {
                containerHeight = (pageHeight) * (_pageCount + 1) + (gapY * _pageCount);
                containerWidth = (int)_containerRect.sizeDelta.x;

                _fastSwipeThresholdMaxDistance = pageHeight;
                _containerRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, containerHeight);

                _scrollRect.verticalNormalizedPosition = 1;
            }

            //deactive all page
            for (int i = 0, imax = _containerRect.childCount; i < imax; ++i)
                _containerRect.GetChild(i).gameObject.SetActive(false);

            float anchorPivotFirstItem;

            if (_direction == ScrollDirection.Horizontal)
            {
                // For the same numbers this is -230 + 10 + 100 = -120, so the pages land at
                // anchored x -120, 0 and 120.
                anchorPivotFirstItem = (-containerWidth * 0.5f) + (gapX * 0.5f) + pageWidth;
            }
            else
            {
                // Vertical pages run downward from the top: with height 100, gap 20 and 3 pages
                // this is 230 - 10 - 100 = 120, giving y 120, 0 and -120.
                anchorPivotFirstItem = (containerHeight * 0.5f) - (gapY * 0.5f) - pageHeight;
            }

            for (int i = 0; i < _pageCount; ++i)
            {
                RectTransform pageRect = null;

                // Existing children are reused in order, and only missing pages are created,
                // through OnCreatePage when set and otherwise by cloning _pageTemplate. Children
                // past _pageCount stay deactivated.
                if (i >= _containerRect.childCount)
                {
					GameObject itemGameObj = null;
					if (OnCreatePage != null){
						itemGameObj = OnCreatePage(_pageTemplate);
					}else
                    	itemGameObj = GameObject.Instantiate(_pageTemplate);
					
                    itemGameObj.transform.SetParent(_containerRect.transform);
                    itemGameObj.transform.localPosition = Vector3.zero;
                    itemGameObj.transform.localScale = Vector3.one;
                    pageRect = itemGameObj.GetComponent<RectTransform>();
                }
                else
                {
                    pageRect = _containerRect.GetChild(i).GetComponent<RectTransform>();
                }

                Vector2 pageAnchoredPosition;
                Vector3 pagePosition;
                
                if (_direction == ScrollDirection.Horizontal)
                {
                    pageAnchoredPosition = new Vector2(anchorPivotFirstItem + (i * (pageWidth + gapX)), 0);
                    // The content has to move opposite to the page's offset to bring it into view,
                    // so a page at x 120 needs the content at x -120. The other axis keeps the
                    // content's current value.
                    pagePosition = new Vector3(-pageAnchoredPosition.x, _containerRect.localPosition.y, _containerRect.localPosition.z);
                }
                else
                {
                    pageAnchoredPosition = new Vector2(0, anchorPivotFirstItem - (i * (pageHeight + gapY)));
                    pagePosition = new Vector3(_containerRect.localPosition.x, -pageAnchoredPosition.y, _containerRect.localPosition.z);
                }

                pageRect.anchoredPosition = pageAnchoredPosition;
                pageRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, pageWidth);
                pageRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, pageHeight);

                pageRect.gameObject.SetActive(true);

                // Added in page order, so a list index equals the page number used by SetPage and
                // LerpToPage.
                _pagePositions.Add(pagePosition);

                if (_onInitialPage != null)
                    _onInitialPage.Invoke(i, pageRect.gameObject);

            }
        }
                
        public void SetPage(int index)
        {
            // Out-of-range indexes clamp to the first or last page, so NextPage on the last page
            // stays where it is. The lookup needs at least one page, which Initialize ensures by
            // skipping SetPage when the count is zero.
            index = Mathf.Clamp(index, 0, _pagePositions.Count - 1);
            _containerRect.anchoredPosition = _pagePositions[index];
            _currentPage = index;
			
			// Stops any running ease so LateUpdate does not pull the content away from the page
			// just set.
			_isLerp = false;

            if (_onPageNumberChanged != null)
                _onPageNumberChanged.Invoke(_currentPage, _pageCount);
        }
        
        public void LerpToPage(int index)
        {
            index = Mathf.Clamp(index, 0, _pagePositions.Count - 1);
            // Only records the target; the content moves over later frames in LateUpdate.
            // _currentPage changes at once, so page number listeners hear of the change before the
            // content arrives.
            _lerpToPosition = _pagePositions[index];
            _currentPage = index;
            _isLerp = true;

            if (_onPageNumberChanged != null)
                _onPageNumberChanged.Invoke(_currentPage, _pageCount);
        }
        
        public void NextPage()
        {
            LerpToPage(_currentPage + 1);
        }
        
        public void PreviousPage()
        {
            LerpToPage(_currentPage - 1);
        }
        
        private void LerpToNearestPage()
        {
            Vector3 currentPagePosition = _pagePositions[_currentPage];
            // Shows how far the content has drifted from the current page's resting position.
            Vector3 distanceOffset = _containerRect.localPosition - currentPagePosition;

            if (_direction == ScrollDirection.Horizontal)
            {
                if (Mathf.Abs(distanceOffset.x) > _pageAutoTransitionOffset)
                {
                    // Horizontally, content moved left (a negative offset) brings in the next
                    // page: with a threshold of 100, an offset of -150 goes next, +150 goes back,
                    // and -60 returns to the current page.
                    if (distanceOffset.x <= 0)
                        NextPage();
                    else
                        PreviousPage();
                }
                else
                {
                    LerpToPage(_currentPage);
                }
            }
            else
            {
                if (Mathf.Abs(distanceOffset.y) > _pageAutoTransitionOffset)
                {
                    // Vertically the sign is reversed: content moved up, a positive y offset,
                    // brings in the next page.
                    if (distanceOffset.y >= 0)
                        NextPage();
                    else
                        PreviousPage();
                }
                else
                {
                    LerpToPage(_currentPage);
                }
            }
        }

        private void LateUpdate()
        {
            if (_isLerp)
            {
                // Each frame this closes the fraction _transitionSpeed*deltaTime of the remaining
                // distance, so the motion slows near the target; at speed 10 and 60 fps about a
                // sixth of the gap closes per frame.
                _containerRect.localPosition = Vector3.Lerp(_containerRect.localPosition, _lerpToPosition, _transitionSpeed * Time.deltaTime);

                // Within 0.1 units the content is placed exactly on the target and the settled
                // page is reported. The page GameObject is taken as the content child at
                // _currentPage.
                if (Vector3.Distance(_containerRect.localPosition, _lerpToPosition) < 0.1f)
                {
                    _isLerp = false;
                    _containerRect.localPosition = _lerpToPosition;

                    if (_onPageChanged != null)
                        _onPageChanged.Invoke(_currentPage, _containerRect.GetChild(_currentPage).gameObject);

                }
            }
        }
                
        /// <summary>
        /// Raises _onRefreshPage for every child of the content, inactive ones included, without
        /// changing the layout or the position.
        /// </summary>
        public void Refresh()
        {
            {
                // refresh child content
                for (int i = 0, imax = _containerRect.childCount; i < imax; ++i)
                {
                    RectTransform child = _containerRect.GetChild(i).GetComponent<RectTransform>();

                    // call the refresh event so other listener can perform there own update
                    if (_onRefreshPage != null)
                        _onRefreshPage.Invoke(i, child.gameObject);
                }
            }
        }
                
        public void OnBeginDrag(PointerEventData eventData)
        {
            // Cancels any easing so it does not fight the drag; the start position and time are
            // kept for the swipe test in OnEndDrag.
            _isLerp = false;
            _isDragging = true;
            _dragStartPosition = _containerRect.localPosition;
            _timeStamp = Time.unscaledTime;
        }   

        public void OnDrag(PointerEventData eventData)
        {
            // Starts tracking if a drag arrives without a begin event before it.
            if (!_isDragging)
                OnBeginDrag(eventData);
        }
        
        public void OnEndDrag(PointerEventData eventData)
        {
            _isDragging = false;
            
            float diffFromStartPosition = 0;
            // The sign is chosen so that positive always means toward the next page, whether the
            // content was dragged left horizontally or up vertically.
            if (_direction == ScrollDirection.Horizontal)
                diffFromStartPosition = _dragStartPosition.x - _containerRect.localPosition.x;
            else
                diffFromStartPosition = -_dragStartPosition.y + _containerRect.localPosition.y;
            
            float distanceSize = Mathf.Abs(diffFromStartPosition);
            
            // A fast swipe must finish within _fastSwipeThresholdTime and travel at least
            // _fastSwipeThresholdDistance but less than a page. With 0.3s, 100 and a page width of
            // 400, a 250-unit flick in 0.2s turns the page, while a 450-unit drag falls through to
            // LerpToNearestPage.
            if (Time.unscaledTime - _timeStamp < _fastSwipeThresholdTime && distanceSize >= _fastSwipeThresholdDistance && distanceSize < _fastSwipeThresholdMaxDistance)
            {
                // Clears the ScrollRect's inertia so it does not keep moving the content while
                // LateUpdate eases it.
                _scrollRect.velocity = Vector2.zero;
                
                _isLerp = true;
                
                if (diffFromStartPosition >= 0)
                    NextPage();
                else
                    PreviousPage();
            }
            else
            {
                LerpToNearestPage();
            }   
        }

        #endregion
    }
}
