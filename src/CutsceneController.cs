/*
 * Plays the queued cutscenes one after another as paged, typed text with a character beside it.
 * OnShow turns the first queued cutscene into tagged markup. The text area then calls back through
 * IWriterCharacterListener to load, show, place and animate the character. Each time the text area
 * finishes, the finished cutscene is taken off the queue and the next one is typed in its place.
 * When the queue is empty, IsPlaying is cleared and the dialog hides.
 */
using System.Text;
using UnityEngine;
using TMPro;
using Zenject;
using Adventures.Cutscene;
using Hearts;
using LanvaTia.App.Core.AssetManagement;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Localization;
using LanvaTia.Widget;

/// <summary>
/// The cutscene dialog: plays every cutscene queued in CutsceneManager, one after another, each as
/// narrative pages typed by the text area's writer (one page per conversation, the player taps
/// through them). When the queue is empty it clears IsPlaying and hides.
/// </summary>
public class CutsceneController : BaseDialog, IWriterCharacterListener
{
	[SerializeField] private TextMeshProUGUI _text;
	[SerializeField] private NarrativeTextMeshProTextArea _textArea;
	[SerializeField] private AnimationCharacter _character;
	[SerializeField] private GameObject _characterHolder;

	[Inject] private CutsceneManager _cutsceneMgr;
	[Inject] private LocalizationManager _localization;
	[Inject] private GameData _gameData;
	[Inject] private AssetManager _assetManager;

	private Vector3 _startScale = Vector3.one;

	private void Start()
	{
		// Keeps the prefab's scale so that placing the character on the right can mirror it and
		// placing it on the left can restore it.
		_startScale = _character.transform.localScale;
	}

	/// <summary>
	/// The first cutscene goes into the text, which the text area pages and types when it starts.
	/// </summary>
	public override void OnShow(params object[] args)
	{
		// IsPlaying is set before the dialog shows, even when the queue is empty and the text is
		// blank.
		_cutsceneMgr.IsPlaying = true;
		CutsceneConfiguration cutscene = _cutsceneMgr.PeekCutScene();
		_text.text = cutscene != null ? ConstructNarrative(cutscene) : string.Empty;
		// The handler is added on show and removed in OnHide, so showing the dialog again does not
		// stack a second handler.
		_textArea.onComplete += OnCutsceneComplete;
		base.OnShow(args);
	}

	public override void OnHide(params object[] args)
	{
		_textArea.onComplete -= OnCutsceneComplete;
		_cutsceneMgr.IsPlaying = false;
		base.OnHide(args);
	}

	private void OnCutsceneComplete()
	{
		// The cutscene that just finished is still at the front of the queue, so it is removed
		// before the next one is looked at.
		_cutsceneMgr.DequeueCutScene();
		CutsceneConfiguration next = _cutsceneMgr.PeekCutScene();
		if (next != null)
		{
			_textArea.AnimateText(_textArea.FormatForPageBreaks(ConstructNarrative(next)), true, true, null);
		}
		else
		{
			_cutsceneMgr.IsPlaying = false;
			Hide();
		}
	}

	/// <summary>
	/// Same markup as a chain narrative: the character tags before each line, {wc} between lines.
	/// </summary>
	private string ConstructNarrative(CutsceneConfiguration cutscene)
	{
		StringBuilder narrative = new StringBuilder();
		// Tracks the last character loaded, so {loadcharacter} is written only when the speaker
		// changes. For example, speakers A, A, B give one load for A and one for B. A line with no
		// character in between does not reset it.
		string charId = string.Empty;
		for (int i = 0; i < cutscene.conversations.Count; i++)
		{
			ConversationProfile conversation = cutscene.conversations[i];
			if (i > 0)
			{
				narrative.Append("{wc}");
			}
			if (!conversation.hasCharacter)
			{
				narrative.Append("{charactershow=false}");
			}
			else
			{
				if (charId != conversation.characterId)
				{
					narrative.AppendFormat("{{loadcharacter={0}}}", conversation.characterId);
					charId = conversation.characterId;
				}
				// The enum is lower-cased to match the "left" and "right" that OnCharacterPosition
				// checks. Any other value leaves the holder where it is.
				narrative.AppendFormat("{{charactershow=true}}{{characterpos={0}}}", conversation.characterPosition.ToString().ToLower());
				if (!string.IsNullOrEmpty(conversation.characterAction))
				{
					narrative.AppendFormat("{{characteraction={0}}}", conversation.characterAction);
				}
			}
			LocalizeSetting localize = conversation.localize;
			// With UseLocalize false, the Localize field is used as the text itself rather than as
			// a key.
			narrative.Append(localize.UseLocalize ? _localization.GetString(localize.LocalizeGroup, localize.Localize) : localize.Localize);
		}
		return narrative.ToString();
	}

	#region IWriterCharacterListener

	public void OnCharacterShow(GameObject character, bool show)
	{
		_characterHolder.SetActive(show);
	}

	public void OnCharacterPosition(GameObject character, string position)
	{
		if (position == "left")
		{
			_characterHolder.transform.SetAsFirstSibling();
			_character.transform.localScale = _startScale;
		}
		else if (position == "right")
		{
			_characterHolder.transform.SetAsLastSibling();
			// On the right, the holder moves to the end of its siblings and the character is
			// mirrored by negating the x scale.
			_character.transform.localScale = new Vector3(-_startScale.x, _startScale.y, _startScale.z);
		}
	}

	public void OnCharacterAction(GameObject character, string action, bool loop)
	{
		_character.PlayAnimation(action, loop);
	}

	public void OnLoadCharacter(GameObject character, string name)
	{
		// An unknown name, or a missing avatar asset, leaves the previously loaded animation in
		// place.
		OpponentCharacter opponent = _gameData.GetGlobalData<OpponentCharacterSet>().Find(name);
		if (opponent == null)
		{
			return;
		}
		BundleAI bundle = _assetManager.LoadAsset<BundleAI>("ai_avatar", opponent.assetName, true);
		if (bundle != null)
		{
			_character.LoadAnim(bundle.skeletonCharacter);
		}
	}

	/// <summary>
	/// Custom events, pauses and resumes from the writer do nothing in this dialog.
	/// </summary>
	public void OnCustomEvent(string eventName, object[] args)
	{
	}

	public void OnCustomPause(float delay)
	{
	}

	public void OnCustomResume()
	{
	}

	#endregion
}
