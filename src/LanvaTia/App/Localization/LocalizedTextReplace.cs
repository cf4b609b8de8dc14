using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace LanvaTia.App.Localization {
    public class LocalizedTextReplace : MonoBehaviour
    {
        /// <summary>
        /// The Text we want to modify.
        /// </summary>
        [SerializeField]
        private Text m_TextTarget;

        /// <summary>
        /// Hidden from the default inspector; set through a custom editor or SetTranslationKey.
        /// </summary>
        [SerializeField]
        [HideInInspector]
        private int m_TranslationKey = 0;

        /// <summary>
        /// Injected LocalizationManager object
        /// </summary>
        /// <param name="localization">LocalizationManager object</param>
        [Inject]
        public void UpdateText( LocalizationManager localization)
        {
            if ( m_TextTarget != null)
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
    }
}
