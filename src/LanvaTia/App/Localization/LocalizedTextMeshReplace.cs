using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Zenject;

#pragma warning disable 114
namespace LanvaTia.App.Localization
{
    /// <summary>
    /// Also runs in edit mode, so Awake fills the target in the editor.
    /// </summary>
    [ExecuteInEditMode]
    public class LocalizedTextMeshReplace : MonoBehaviour
    {
        /// <summary>
        /// The TextMeshProUGUI we want to modify.
        /// </summary>
        [SerializeField]
        private TextMeshProUGUI m_TextTarget;

        [SerializeField]
        [HideInInspector]
        private int m_TranslationKey = 0;

        /// <summary>
        /// Unity method called by Unity engine on Awake
        /// </summary>
        private void Awake()
        {
            // An explicitly assigned target wins; otherwise the text component on this object is
            // used.
            if (m_TextTarget == null)
            {
                m_TextTarget = GetComponent<TextMeshProUGUI>();
            }
        }


        /// <summary>
        /// Injected LocalizationManager object
        /// </summary>
        /// <param name="localization">LocalizationManager object</param>
        [Inject]
        public void UpdateText(LocalizationManager localization)
        {
            if( m_TextTarget != null)
            {
                m_TextTarget.text = localization.GetString(m_TranslationKey);
            }
        }

        /// <summary>
        /// Sets the translation key.
        /// </summary>
        /// <param name="aTranslationKey">A translation key.</param>
        public void SetTranslationKey(int aTranslationKey)
        {
            m_TranslationKey = aTranslationKey;
        }

        /// <summary>
        /// Changes the translation key.
        /// </summary>
        /// <param name="aTranslationKey">A translation key.</param>
        /// <param name="localization">Localization.</param>
        public void ChangeTranslationKey(int aTranslationKey, LocalizationManager localization)
        {
            SetTranslationKey(aTranslationKey);
            UpdateText(localization);           
        }
		
		void Start()
		{
		}
    }
}
#pragma warning restore 114
