using TMPro;

namespace LanvaTia.Widget
{
    /// <summary>
    /// Writer for a TextMesh Pro text on this object or below it.
    /// </summary>
    public class TextMeshProWriter : Writer
    {
        private TMP_Text _tmpText;

        protected override void Awake()
        {
            _tmpText = GetComponentInChildren<TMP_Text>(true);
        }

        protected override string Content
        {
            get { return _tmpText != null ? _tmpText.text : string.Empty; }
            set
            {
                if (_tmpText != null)
                {
                    _tmpText.text = value;
                }
            }
        }
    }
}
