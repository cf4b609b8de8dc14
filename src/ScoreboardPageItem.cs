/*
 * Pages a horizontal container of score columns five at a time. SetupListView counts the pages,
 * widens the container and positions the first page, and the next and previous handlers shift the
 * container by one page width.
 */
using UnityEngine;
public class ScoreboardPageItem : MonoBehaviour
{
    private int _currentPage;
    private int _totalPageItem;
    private float _distancePage;
    private float _pageWidth;
    private const int SizeColum = 5;

    [SerializeField] public GameObject Container;
    [SerializeField] private GameObject[] _buttonMoveItem;

    public void SetupListView()
    {
        _currentPage = 0;
        var widthItems = Container.GetComponent<RectTransform>();
        // Rounds up: 12 children give 12 / 5 = 2, plus one page for the remainder, so 3 pages.
        _totalPageItem = widthItems.childCount / SizeColum;
        if (widthItems.childCount % SizeColum != 0)
            _totalPageItem++;

        // Widens the container by the page count and offsets it so the first page is in view. Each
        // call widens from the width of a single page.
        if (_pageWidth <= 0f)
            _pageWidth = widthItems.sizeDelta.x;
        widthItems.sizeDelta = new Vector2(_pageWidth * _totalPageItem, widthItems.sizeDelta.y);
        // With a 200-wide page and 3 pages, the container becomes 600 wide and sits at x = 100 * 2
        // = 200, and each page step below is 600 / 3 = 200.
        Container.transform.localPosition = new Vector2((_pageWidth / 2) * (_totalPageItem-1), Container.transform.localPosition.y);

        _distancePage = widthItems.sizeDelta.x / _totalPageItem;
    }

    public void OnClickNextPage()
    {
        if (_currentPage >= _totalPageItem - 1)
            return;

        _currentPage++;
        Container.transform.localPosition = new Vector2(Container.transform.localPosition.x - _distancePage, Container.transform.localPosition.y);
    }

    public void OnClickPreviosPage()
    {
        if (_currentPage <= 0 || _currentPage > _totalPageItem)
            return;
        
        _currentPage--;
        Container.transform.localPosition = new Vector2(Container.transform.localPosition.x + _distancePage, Container.transform.localPosition.y);
    }
}
