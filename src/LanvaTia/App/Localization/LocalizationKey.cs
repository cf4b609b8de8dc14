namespace LanvaTia.App.Localization
{
	/// <summary>
	/// Named translation IDs used by the bootstrap dialogs; the IDs are those of TranslationKeys.
	/// </summary>
	public static class LocalizationKey
	{
		public const int DIALOG_UPDATE_REBOOT_TITLE = TranslationKeys.MainMenu_Context.reboot_message;
		public const int DIALOG_LESSONS_BUTTON_CONTINUE = TranslationKeys.Common_Context.continue_upercase;
	}
}
