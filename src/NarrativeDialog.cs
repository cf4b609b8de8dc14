/*
 * Shows a line of narrative text with an optional animated character beside it. OnShow reads
 * positional arguments and puts brace tags in front of the text; the tags give the character to
 * load, whether it is shown, its position and its action. The listener callbacks place, mirror,
 * load and animate the character and move the dialog to fit. The dialog hides itself when the text
 * area reports completion. Every set number of typed glyphs raises a tracked game event.
 */
using DG.Tweening;
using Hearts.Config;
using UnityEngine;
using UnityEngine.UI;
using LanvaTia.App.Core.AssetManagement;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Core.Event;
using LanvaTia.App.Localization;
using LanvaTia.Widget;
using Hearts;
using Zenject;
using TMPro;

public class NarrativeDialog : BaseDialog, IWriterCharacterListener, IWriterListener
{
	public const string LOCALIZE_GROUP = "Narrative_Context";

	#region LEGACYCODE
	[SerializeField] protected TextMeshProUGUI _text;
	[SerializeField] protected NarrativeTextMeshProTextArea _textArea;
	[SerializeField] private AnimationCharacter _character;    
    [SerializeField] private GameObject _characterHolder;
    [SerializeField] private Transform _horizotalLayout;
	[SerializeField] private Transform _dialog;
	[SerializeField] private Vector3 _normalPosition;
	[SerializeField] private Vector3 _middlePosition;
	[SerializeField] private RectTransform _tapToContinue;
	[SerializeField] private Vector3 _continueLeftPosition;
	[SerializeField] private Vector3 _continueRightPosition;
    [SerializeField] private Transform _continueArrow;

    public delegate void NarrativeCustomEventDelegate(string eventName, object[] args);
    public event NarrativeCustomEventDelegate onCustomEvent;
    protected Vector3 _pausedPos;

    [Inject] private AssetManager _assetManager;
    [Inject] private GameData _gameData;
    [Inject] private LocalizationManager _localization;
	[Inject] private GameEventManager _gameEvent;
	
    private string _position = "left";
	private string _action;
    private string _characterId = string.Empty;

	protected Vector3 _startScale = Vector3.one;

    /// <summary>
    /// Number of glyphs between tracked typing events, read from AnimationConfig in Start.
    /// </summary>
    private int _glyphCountPerTypingEvent;

    private static int dialogCaches = 0;
	private int _glyphCount;
	private void Start()
	{
		AnimationConfig animationConfig = _gameData.GetGlobalData<AnimationConfig>();
		_glyphCountPerTypingEvent = animationConfig.GlyphCountPerTypingEvent;

		// Captured so OnCharacterPosition can mirror the character relative to its authored scale.
		_startScale = _character.transform.localScale;

		// Bobs the continue arrow 10 units down and back every half second, with no end (-1 loops,
		// Yoyo).
		_continueArrow.DOLocalMove(
			new Vector3(_continueArrow.localPosition.x,
				_continueArrow.localPosition.y - 10,
				_continueArrow.localPosition.z), 0.5f, true)
			.SetLoops(-1, LoopType.Yoyo);
	}

    public override void OnShow(params object[] args)
    {
        // Arguments are positional: text, whether to look it up in localization, character id,
        // position, action and a custom event handler. Trailing ones that are left out keep the
        // values from earlier shows, since these fields are not reset.
        if (args.Length > 0)        // Should have an argument
        {
			string text = (string)args[0];
			bool lookup = false;
			if (args.Length > 1)
			{
				lookup = (bool)args[1];
			}

			if(args.Length > 2)
			{
				_characterId = ((string)args[2]);
			}

			if(args.Length > 3)
			{
				_position = ((string)args[3]);
			}

			if(args.Length > 4)
			{
				_action = ((string)args[4]);
			}

            if (args.Length > 5)
            {
                this.onCustomEvent += (NarrativeCustomEventDelegate)args[5];
            }

            string filter = string.Empty;
			if(!string.IsNullOrEmpty(_characterId))
			{
				if(!string.IsNullOrEmpty(_action))
				{
                    // Doubled braces are escapes in string.Format and produce literal tags such as
                    // {loadcharacter=id}{charactershow=true}{characterpos=left}.
                    filter = string.Format(
                        "{{loadcharacter={0}}}{{charactershow=true}}{{characterpos={1}}}{{characteraction={2}}}", _characterId, _position, _action);
				}
				else
				{
                    filter = string.Format(
                        "{{loadcharacter={0}}}{{charactershow=true}}{{characterpos={1}}}", _characterId, _position);
				}
			}
			else
			{
				// Without a character id, the only tag hides the character.
				filter = "{charactershow=false}";
			}

			if (lookup)
			{
				// With lookup set, text is a key in the Narrative_Context group, and the tags go
				// before the localized string.
				_text.text = filter + _localization.GetString (LOCALIZE_GROUP, text);
			}
			else
			{
				_text.text = filter + text;
			}
        }

		_textArea.onComplete += OnTextCompelte;

        base.OnShow(args);
    }

    private void OnTextCompelte()
    {
        dialogCaches--;
        Hide();
    }

    #region Interface : DialogCharacterListener

    public void OnCharacterShow(GameObject character, bool show)
	{
		if(show)
		{
			// Showing a character puts the dialog at _normalPosition; hiding it moves the dialog
			// to _middlePosition.
			_characterHolder.SetActive(true);
			OnCharacterPosition(character, _position);
			_dialog.localPosition = _normalPosition;
		}
		else
		{
			_characterHolder.SetActive(false);
			_dialog.localPosition = _middlePosition;
		}
	}

	public void OnCharacterPosition(GameObject character, string position)
	{
		_character.gameObject.SetActive(true);
        // Left puts the character holder first in the layout with the stored scale, and right puts
        // it last with the x scale negated to mirror it. Any other value changes neither, though
        // it is still stored.
        if (position == "left")
        { 
            _characterHolder.transform.SetAsFirstSibling();
            _character.transform.localScale = new Vector3(_startScale.x, _startScale.y, _startScale.z);
        }
        else if (position == "right")
        {
            _characterHolder.transform.SetAsLastSibling();
            _character.transform.localScale = new Vector3(-_startScale.x, _startScale.y, _startScale.z);
        }

        _position = position; 
    }

	public void OnCharacterAction(GameObject character, string action, bool loop)
	{
        if (_character != null)
        {
            _character.PlayAnimation(action, loop);
        }
    }

	public void OnLoadCharacter(GameObject character, string name)
	{
		OpponentCharacterSet opponentCharacterSet = _gameData.GetGlobalData<OpponentCharacterSet>();
		OpponentCharacter opponentCharacter = opponentCharacterSet.Find(name);
        // The asset name comes from the OpponentCharacterSet entry with this name, and the
        // skeleton is loaded only when the bundle was found.
        BundleAI bundle = _assetManager.LoadAsset<BundleAI>("ai_avatar", opponentCharacter.assetName, true);
        if (bundle != null)
        {
            _character.LoadAnim(bundle.skeletonCharacter);
        }
    }

    public void OnCustomEvent(string eventName, object[] args)
    {
        if (onCustomEvent != null)
        {
            this.onCustomEvent(eventName, args);
        }
    }

    public void OnCustomPause(float delay)
    {
        // Saves the anchored position and sends the dialog far off screen; OnCustomResume puts it
        // back.
        _pausedPos = _dialog.GetComponent<RectTransform>().anchoredPosition;
        _dialog.transform.localPosition = Vector3.one * 9999;
    }

    public void OnCustomResume()
    {
        _dialog.GetComponent<RectTransform>().anchoredPosition = _pausedPos;
        _pausedPos = Vector3.one * 9999;
    }
	#endregion

    #region Interface : WriterListener

    void IWriterListener.OnInput()
	{
		
	}

    void IWriterListener.OnStart(AudioClip audioClip)
	{
		
	}

    void IWriterListener.OnPause()
	{
		
	}

    void IWriterListener.OnResume()
	{
		
	}

    void IWriterListener.OnEnd(bool stopAudio)
	{
		
	}

	void IWriterListener.OnGlyph()
	{
		_glyphCount++;
		// With a setting of 3, events are tracked on the 3rd, 6th, 9th glyph and so on.
		if(_glyphCount >= _glyphCountPerTypingEvent)
		{
			_glyphCount = 0;
			_gameEvent.Track(116116592);
		}
	}

    void IWriterListener.OnVoiceover(AudioClip voiceOverClip)
	{
		
	}

    #endregion
	#endregion
}
