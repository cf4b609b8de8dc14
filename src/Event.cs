/// <summary>
/// Collection dialog and tutorial events used by CollectionsDialog.
/// </summary>
public static class Event
{
	/// <summary>
	/// The ids run consecutively from 2000 to 2015, so a new event can take 2016 and stay distinct
	/// from these.
	/// </summary>
	public const int CollectionSwipe = 2000;
	public const int CollectionDialogAutoFill = 2001;
	public const int CollectionDialogChangeToStore = 2002;
	public const int OnFadeInTutorial = 2003;
	public const int OnFadeOutTutorial = 2004;
	public const int SetCurrentCollection = 2005;
	public const int SetTutorialCollectionActiveOff = 2006;
	public const int SetTutorialCollectionActiveOn = 2007;
	public const int ShowCollectionCompleteDialog = 2008;
	public const int StoreDialog_Opened = 2009;
	public const int TutorialCollectionAutofill = 2010;
	/// <summary>
	/// These are const, so their values are copied into the code that uses them at compile time.
	/// Changing a number needs that code rebuilt.
	/// </summary>
	public const int la_dialogue_congrats_sfx1_scene103 = 2011;
	public const int la_dialogue_congrats_sfx2_scene104 = 2012;
	public const int la_dialogue_congrats_sfx3_scene105 = 2013;
	public const int la_dialogue_congrats_sfx4_scene106 = 2014;
	/// <summary>
	/// This is the last id in use, so the next free number is one above it.
	/// </summary>
	public const int la_dialogue_main_8_gain_lips_sfx1_scene88 = 2015;
}
