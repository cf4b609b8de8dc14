using UnityEngine;
using UnityEngine.UI;
using System;

namespace LanvaTia.App.Core
{
    /// <summary>
    /// This sccriptable object hold value related in App setting
    /// The value could be accessible through the helper method
    /// </summary>
    [CreateAssetMenu(fileName = "AppConfig", menuName = "Configuration/AppConfig")]
    public class AppConfig : ScriptableObject
    {
        #region Properties
        /// <summary>
        /// These are folder names used as relative paths. The defaults only apply to newly created
        /// assets; values serialized in an existing asset take their place.
        /// </summary>
        [SerializeField]
        private string m_AssetHome = "Assets";
        [SerializeField]
        private string m_GameHome = "Hearts";
        [SerializeField]
        private string m_LevelHome = "Levels";
        [SerializeField]
        private string m_ContextHome = "Contexts";
        [SerializeField]
        private string m_GlobalWindowHome = "GlobalWindows";
        /// <summary>
        /// The default sits under the GameHome folder, so changing GameHome does not move it.
        /// </summary>
        [SerializeField]
        private string m_HandleHome = "Hearts/Common/Handles";

        /// <summary>
        /// The product name copied from player setting
        /// </summary>
        [SerializeField]
        private string m_ProductName;

        /// <summary>
        /// The company name copied from player setting
        /// </summary>
        [SerializeField]
        private string m_CompanyName;

        /// <summary>
        /// The bundle identifier copied from player setting
        /// </summary>
        [SerializeField]
        private string m_BundleIdentifier;

        /// <summary>
        /// The product bundle version copied from player setting
        /// </summary>
        [SerializeField]
        private string m_BundleVersion;

        /// <summary>
        /// The version of json file data (for update)
        /// </summary>
        [SerializeField]
        private int m_ApplicationDataVersion = 1;

        /// <summary>
        /// These three fields hold CanvasScaler settings kept here for the app to apply.
        /// </summary>
        [SerializeField]
        private CanvasScaler.ScaleMode m_ScaleMode;

        /// <summary>
        /// This is the reference resolution that CanvasScaler uses in its scale-with-screen-size
        /// mode.
        /// </summary>
        [SerializeField]
        private Vector2 m_CanvasScalerResolution;

        [SerializeField]
        private CanvasScaler.ScreenMatchMode m_ScreenMatchMode;
        #endregion

        #region Public Methods

        public string AssetHome
        {
            get
            {
                return m_AssetHome;
            }
            set
            {
                m_AssetHome = value;
            }
        }

        public string GameHome
        {
            get
            {
                return m_GameHome;
            }
            set
            {
                m_GameHome = value;
            }
        }
        public string LevelHome
        {
            get
            {
                return m_LevelHome;
            }
            set
            {
                m_LevelHome = value;
            }
        }
        public string ContextHome
        {
            get
            {
                return m_ContextHome;
            }
            set
            {
                m_ContextHome = value;
            }
        }
        public string GlobalWindowHome
        {
            get
            {
                return m_GlobalWindowHome;
            }
            set
            {
                m_GlobalWindowHome = value;
            }
        }
        public string HandleHome
        {
            get
            {
                return m_HandleHome;
            }
            set
            {
                m_HandleHome = value;
            }
        }
        #endregion

        #region Health

        /// <summary>
        /// Gets the product name copied from player setting
        /// </summary>
        /// <value>The name of the product.</value>
        public string ProductName
        {
            get
            {
                return m_ProductName;
            }
        }

        /// <summary>
        /// Gets the company name copied from player setting
        /// </summary>
        /// <value>The name of the company.</value>
        public string CompanyName
        {
            get
            {
                return m_CompanyName;
            }
        }

        /// <summary>
        /// Gets the bundle identifier copied from player setting
        /// </summary>
        /// <value>The bundle identifier.</value>
        public string BundleIdentifier
        {
            get
            {
                return m_BundleIdentifier;
            }
        }

        /// <summary>
        /// Gets the product bundle version copied from player setting
        /// </summary>
        /// <value>The bundle version.</value>
        public string BundleVersion
        {
            get
            {
                return m_BundleVersion;
            }
        }

        /// <summary>
        /// Gets or sets the version of json file data (for update).
        /// </summary>
        /// <value>The application data version.</value>
        public int ApplicationDataVersion
        {
            get
            {
                return m_ApplicationDataVersion;
            }
            set
            {
                m_ApplicationDataVersion = value;
            }
        }

        public CanvasScaler.ScaleMode CanvasScaleMode
        {
            get
            {
                return m_ScaleMode;
            }
            set
            {
                m_ScaleMode = value;
            }
        }
        public Vector2 CanvasScalerResolution
        {
            get
            {
                return m_CanvasScalerResolution;
            }
            set
            {
                m_CanvasScalerResolution = value;
            }
        }

        public CanvasScaler.ScreenMatchMode CanvasScreenMatchMode
        {
            get
            {
                return m_ScreenMatchMode;
            }
            set
            {
                m_ScreenMatchMode = value;
            }
        }

        /// <summary>
        /// Replaces placeholders in the text. For example, "v{version}-{platform}" with
        /// BundleVersion "1.2" becomes "v1.2-Android". The platform value is always "Android". Null
        /// or empty input is returned unchanged.
        /// </summary>
        public string FormatString(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                // If BundleVersion is null, string.Replace removes the placeholder instead of
                // filling it.
                value = value.Replace("{version}", BundleVersion);
                value = value.Replace("{platform}", "Android");
            }

            return value;
        }
        #endregion
    }
}
