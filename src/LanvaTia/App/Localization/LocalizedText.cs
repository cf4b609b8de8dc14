/*
 * A UI Text whose content is replaced, when Zenject injects the localization manager, by the
 * string looked up with a serialized integer key that is hidden from the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace LanvaTia.App.Localization
{
    public class LocalizedText : Text
    {
        /// <summary>
        /// Injected LocalizationManager object
        /// </summary>
        /// <param name="localization">LocalizationManager object</param>
        [Inject]
        public void UpdateText( LocalizationManager localization )
        {
            text = localization.GetString( m_TranslationKey );
        }

        [SerializeField]
        [HideInInspector]
        private int m_TranslationKey = 0;
    }
}
