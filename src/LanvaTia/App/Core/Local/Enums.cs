using LanvaTia.App.Localization;

namespace LanvaTia.App.Core.Local
{
	public static class Enums
	{
		/// <summary>
		/// Translation IDs of the manifest error dialog; the values are those of TranslationKeys.
		/// </summary>
		public enum STRINGS
		{
			GENERIC_TEXT_ERROR_TITLE = TranslationKeys.Splash_Context.download_failed,
			CORE_ERROR_CODE_1 = TranslationKeys.Splash_Context.connection_error,
			BUTTON_TEXT_RETRY = TranslationKeys.Common_Context.ok
		}
	}
}
