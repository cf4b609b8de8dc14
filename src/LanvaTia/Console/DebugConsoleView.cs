/*
 * Runs the in-game debug console panel. It takes log messages from DebugConsole, keeps them in
 * four DebugConsoleBuffer tabs and draws a scrollable window of lines into one Text. OnEnable
 * builds the buffers and then registers the message and visual-output callbacks, which write to
 * _mainBuffer, so the buffers must exist first; OnDisable removes the callbacks. Every message
 * goes to tab 0, the Main tab. A find command moves the view to a free filtered tab, sets that
 * tab's filters and refills it by replaying the messages DebugConsole has stored. The panel also
 * drives time scale, target frame rate, email dumps and a saved flag that shows or hides the
 * canvas.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using System.Collections.Generic;
using System;

namespace LanvaTia.Console
{
    public class DebugConsoleView : MonoBehaviour
    {

        /// <summary>
        /// PlayerPrefs key read by UpdateDebugVisual and written by Enable; 1 shows the console
        /// canvas, and 0 or a missing key hides it.
        /// </summary>
        public const string KEY_ENABLE = "debug_visual_enable";

        /// <summary>
        /// Filled by Zenject and passed to DebugConsole.CommandHandler and CommandHelp, so commands
        /// typed in the console can resolve bound objects.
        /// </summary>
        [Inject]
        private DiContainer m_DIContainer = null;
        #region Built-In Commands
        /// <summary>
        /// Command words are compared against the lower-cased command text, so typing "FIND" or
        /// "Clear All" also matches.
        /// </summary>
        const string CMD_SEARCH = "find";
        const string CMD_SEARCH_CLEAR_ALL = "clear all";
        const string CMD_SEARCH_CLEAR = "clear";
        const string CMD_EMAIL_DUMP = "email dump";
        const string CMD_EMAIL_ERRORS = "email errors";
        const string CMD_HELP = "help";

        #endregion
        #region Built-In Search Specifications
        /// <summary>
        /// Keys allowed before "(" in a search segment, such as text(...); IsValidSearchArgument
        /// accepts only these four.
        /// </summary>
        const string SEARCH_TYPE = "type";
        const string SEARCH_TEXT = "text";
        const string SEARCH_SYSTEM = "sys";
        const string SEARCH_ID = "msgid";
        #endregion
        #region Constants
        /// <summary>
        /// Passed as the first constructor argument of the Main buffer, while each filtered tab
        /// gets FILTER_BUFFER_SIZE.
        /// </summary>
        const int MAIN_BUFFER_SIZE = 2000;
        const int FILTER_BUFFER_SIZE = 1000;
        /// <summary>
        /// Tab 0 is the unfiltered Main buffer and tabs 1 to 3 hold searches, so at most three
        /// searches can be open at once.
        /// </summary>
        const int TOTAL_TABS = 4;
        const int MAIN_TAB_INDEX = 0;
        #endregion
        #region Inspector
   
		[SerializeField] private GameObject mainPanel;
		[SerializeField] private Scrollbar scrollBar;
		[SerializeField] private GameObject scrollBarObject;
		[SerializeField] private Text textOutput;
		[SerializeField] private GameObject textOutputObject;
		[SerializeField] private Button[] tabButtons;
		[SerializeField] private Text[] tabTexts;
		[SerializeField] private Slider timeSlider;
		[SerializeField] private Text textTimeScale;
		[SerializeField] private Text textPause;
		[SerializeField] private Dropdown fpsDropdown;
		/// <summary>
		/// Number of lines shown at once; the scrollbar and the text window both measure the buffer
		/// against this value.
		/// </summary>
		[SerializeField] private int _numViewableLines = 10;
		[SerializeField] private Canvas _canvas = null;
		public MenuView menuView;
        public ExecuteCmdView exeCmdView;
		/// <summary>
		/// Toggled by GUILogButton and used to show or hide the panel, menu, scrollbar and text
		/// together.
		/// </summary>
		public bool isDisplayed = false;
		private bool _isTextOutputEnabled = true;
        #endregion
		private DebugConsoleBuffer[] _customBuffers;
		private DebugConsoleBuffer _mainBuffer;
		/// <summary>
		/// Buffer whose lines are on screen; it is either _mainBuffer or one of the filtered tabs
		/// in _customBuffers.
		/// </summary>
		private DebugConsoleBuffer _activeBuffer;

        public static DebugConsoleView Instance;

        /// <summary>
        /// Empties every buffer and blanks the text at once; buffers still null before OnEnable are
        /// skipped.
        /// </summary>
        public void ClearLog()
        {
            if (null != _customBuffers)
            {
                foreach (DebugConsoleBuffer buffer in _customBuffers)
                {
                    buffer.buffer.Clear();
                }
            }
            if (null != _mainBuffer) _mainBuffer.buffer.Clear();
            if (null != _activeBuffer) _activeBuffer.buffer.Clear();
            textOutput.text = string.Empty;
        }

        public void ResetTimeScale()
        {
            // Slider index 2 is the step that OnTimeScaleChanged maps to normal speed, 1x.
            timeSlider.value = 2f;
        }

        public void TimePause()
        {
            // A time scale within Epsilon of zero counts as paused, so unpausing restores the
            // speed the slider still selects rather than always 1x.
            if(Math.Abs(Time.timeScale) < Mathf.Epsilon)
            {
                OnTimeScaleChanged();
                Debug.Log("UnPause");
            }
            else
            {
                SetTimescale(0f);
                Debug.Log("Pause");
            }
        }

        public void OnTimeScaleChanged()
		{
            // The slider value is truncated to an int step: 0 gives 0.25x, 1 gives 0.5x, 2 gives
            // 1x, 3 gives 2x and 4 gives 4x; any other value leaves the time scale as it was.
            switch((int)timeSlider.value)
			{
                case 0: SetTimescale(0.25f); break;
                case 1: SetTimescale(0.5f); break;
                case 2: SetTimescale(1.0f); break;
                case 3: SetTimescale(2.0f); break;
                case 4: SetTimescale(4.0f); break;
			}
		}

        void SetTimescale(float value)
        {
            Time.timeScale = value;
            // Keeps both labels in step with Time.timeScale; at 0 the pause button reads "UnPause"
            // because pressing it resumes.
            textTimeScale.text = "Time X" + Time.timeScale;
            if (Math.Abs(Time.timeScale) < Mathf.Epsilon)
            {
                textPause.text = "UnPause";
            }
            else
            {
                textPause.text = "Pause";
            }
        }

        void Awake()
        {
            // Set in Awake so other objects can reach the console from their own Start; a later
            // instance replaces the reference.
            Instance = this;
        }

        //******************************************   Unity Function ******************************************
        public void Start()
        {
            this.gameObject.transform.localScale = Vector3.one;
            // Keeps the console alive across scene loads, so buffers and registered handlers
            // survive scene changes.
            DontDestroyOnLoad(this);

			// Applies the saved show/hide flag as soon as the console starts.
			UpdateDebugVisual();
        }

        public void OnEnable()
        {

			// Buffers are created once and kept, so turning the object off and on again does not
			// lose earlier lines.
			InitBuffers();
            if(_isTextOutputEnabled)
			{
				DebugConsole.RegisterCustomMessageHandler(UnityCustomMessageHandler);
				// set up output function so we can update our scroll bars after ever message received
				DebugConsole.RegisterCustomVisualOutputHandler(UnityCustomOutputVisualHandler);

				DebugConsole.RegisterUnityLogging();

				// Draws once right away so the scrollbar and text match whatever is already in the
				// buffers.
				UnityCustomOutputVisualHandler();
            }
            else
            {
                DebugConsole.RegisterCustomVisualOutputHandler(null);
            }

        }

        // Deregister the delegates when there loging display is disabled
        public void OnDisable()
        {
            if (_isTextOutputEnabled)
            {
                DebugConsole.RegisterCustomMessageHandler(null);
                DebugConsole.RegisterCustomVisualOutputHandler(null);

                DebugConsole.DeregisterUnityLogging();
            }
        }

        #region Custom Handlers

        // Initialize the buffers using the rect attached to text output. If we are modifying the UI then this method
        // should be updated to reflect our new UI
        void InitBuffers()
        {
            if (_customBuffers != null) return;
            
            // Layout settings are taken from the output Text's current rect and passed to every
            // buffer; a changed text area changes what the buffers receive.
            TextGenerationSettings genSettings = textOutput.GetGenerationSettings(textOutput.rectTransform.rect.size);
            _customBuffers = new DebugConsoleBuffer[TOTAL_TABS];
            // The Main tab gets the larger capacity and the name "Main"; tabs 1 to 3 are named by
            // their index until a search renames them.
            _customBuffers[MAIN_TAB_INDEX] = new DebugConsoleBuffer(MAIN_BUFFER_SIZE, "Main", new CustomSearchFilter(), genSettings);

            for (int index = 1; index < _customBuffers.Length; ++index)
            {
                _customBuffers[index] = new DebugConsoleBuffer(FILTER_BUFFER_SIZE, index.ToString(), new CustomSearchFilter(), genSettings);
            }

            _activeBuffer = _customBuffers[MAIN_TAB_INDEX];
            _mainBuffer = _customBuffers[MAIN_TAB_INDEX];

            UpdateTabVisuals(MAIN_TAB_INDEX);

        }

        // Called from the DebugConsole with the message. This is the callback registered during OnEnable
        public void UnityCustomMessageHandler(LogInfo logInfo)
        {
            // Every message enters Main, whatever tab is shown, so Main always holds the full
            // history.
            this._mainBuffer.ProcessLine(logInfo, true);

            // When a filtered tab is shown, the message also runs through that tab's filter.
            // SearchResults is registered only for this one call, so filter output is added as a
            // SPECIAL line, and SPECIAL lines are flagged differently from normal ones.
            if (this._mainBuffer != _activeBuffer)
            {
                this._activeBuffer.searchFilter.RegisterSearchOutput(SearchResults);
                this._activeBuffer.ProcessLine(logInfo, logInfo.filterID != MessageFilter.SPECIAL);
                this._activeBuffer.searchFilter.RegisterSearchOutput(null);
            }
        }

        public void UnityCustomOutputVisualHandler()
        {
            UpdateScrollBarSize();
            UpdateOutputText();
        }

        #endregion


        #region Visual Code




        public void UpdateScrollBarSize()
        {
            // If this ever gets called and the logs are actually scrolling the value will always be 1f and the else
            // code will be executed because the content size fitter will automatically keep st6atus in case of logs
            // being deleted and then we would enter a break that was not expected
            float newSize = 1f;
            // While the buffer fits in the window, the handle fills the whole bar. Example: 30
            // lines with 10 viewable gives a slider length of 20 and a handle size of 1/20 = 0.05.
            if (_activeBuffer.buffer.Length > _numViewableLines)
            {
                newSize = 1f / GetSliderLength();
            }

            scrollBar.size = newSize;
        }


        int GetSliderLength()
        {
            return (_activeBuffer.buffer.Length - _numViewableLines);
        }


        public void UpdateOutputText()
        {
            int index = (int)((1f - scrollBar.value) * GetSliderLength());
            textOutput.text = _activeBuffer.GetContent(index, _numViewableLines);
        }

        public void EmailErrors()
        {
            string email = "qa-team@studio.example";
            string subject = WWW.EscapeURL("Error Log Dump").Replace("+", "%20");
            // Takes its content from the active tab, so only what the current filter shows is
            // sent.
            string body = WWW.EscapeURL(_activeBuffer.DumpErrorMessages()).Replace("+", "%20");
            Application.OpenURL(string.Format("mailto:{0}?subject={1}&body={2}", email, subject, body));
        }

        public void EmailDump()
        {
            string email = "qa-team@studio.example";
            string subject = WWW.EscapeURL("Debug Log Dump").Replace("+", "%20");
            // Sends the whole active buffer as the body of a mail draft opened by the platform's
            // mail handler.
            string body = WWW.EscapeURL(_activeBuffer.DumpMessage(false)).Replace("+", "%20");
            Application.OpenURL(string.Format("mailto:{0}?subject={1}&body={2}", email, subject, body));
        }

        #endregion
        #region Search 
        // Handles the search request syntax.
        // type(SYSTEM).msgid(l).sys(asd).text(asdas)
        public void SearchHandler(string rawSearchInfo)
        {
            // Segments are split on '.', so a filter value cannot contain a dot. Example:
            // "type(SYSTEM).text(boss)" gives the segments "type(SYSTEM)" and "text(boss)".
            string[] rawSearchArguements = rawSearchInfo.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);

            List<string> searchArguements = new List<string>();
            List<string> searchFilters = new List<string>();

            if (rawSearchArguements.Length == 0)
            {
                return;
            }


            // Validate the search request
            for (int arguementIndex = 0; arguementIndex < rawSearchArguements.Length; ++arguementIndex)
            {

                // A segment is valid only if it splits into exactly two parts at '(' and its first
                // ')' is its last character. Example: "text(boss fight)" gives the key "text" and
                // the filter "boss fight". Any bad segment ends the whole search with nothing
                // changed.
                string[] searchArguement = rawSearchArguements[arguementIndex].Split(new char[] { '(' }, StringSplitOptions.RemoveEmptyEntries);

                // Did we find mutliple + entry or none
                if (searchArguement.Length == 2)
                {
                    // Is the argument valid
                    if (IsValidSearchArgument(searchArguement[0]))
                    {
                        // Is the ending valid?
                        int endFilterIndex = searchArguement[1].IndexOf(')');
                        if (endFilterIndex != -1 && endFilterIndex == (searchArguement[1].Length - 1))
                        {
                            // Valid arguement and valid endings valid arguemnt and valid filters, add to the search
                            searchArguements.Add(searchArguement[0].ToLower());
                            searchFilters.Add(searchArguement[1].Substring(0, endFilterIndex));
                        }
                        else
                        {
                            return;
                        }

                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }
            }


            // A search started from Main takes the first tab not already in use. If all three are
            // in use the request is dropped; a search started from a filtered tab replaces that
            // tab's filters.
            int bufferIndex = -1;
            if (_mainBuffer == _activeBuffer)
            {
                for (int index = 1; index < _customBuffers.Length; ++index)
                {
                    if (!_customBuffers[index].isSearchInUse)
                    {
                        bufferIndex = index;
                        break;
                    }
                }
                if (bufferIndex != -1)
                {
                    _activeBuffer = _customBuffers[bufferIndex];
                }
                else
                {
                    return;
                }
            }

            // Earlier filters are removed so the new request fully defines what this tab matches.
            _activeBuffer.ClearFilters();

            string bufferName = string.Empty;

            // Apply the search to the active buffer
            for (int index = 0; index < searchArguements.Count; ++index)
            {
                switch (searchArguements[index])
                {
                    // Type filters keep their case, while text, system and message-id filters are
                    // lower-cased first.
                    case (SEARCH_TYPE):
                        _activeBuffer.AddTypeFilter(ParseStringFilter(searchFilters[index]));
                        break;
                    case (SEARCH_TEXT):
                        _activeBuffer.AddKeywordFilter(ParseStringFilter(searchFilters[index].ToLower()));
                        break;
                    case (SEARCH_SYSTEM):
                        _activeBuffer.AddSystemFilter(ParseStringFilter(searchFilters[index].ToLower()));
                        break;
                    case (SEARCH_ID):
                        _activeBuffer.AddMessageFilter(ParseMessageFilter(searchFilters[index].ToLower()));
                        break;
                    default:
                        break;
                }


                // Set the buffer name
                if (string.IsNullOrEmpty(bufferName))
                {
                    // The tab title lists each key=value pair joined by '/', for example
                    // "type=SYSTEM/text=boss", using the filter text as typed.
                    bufferName = string.Format("{0}={1}", searchArguements[index], searchFilters[index]);
                }
                else
                {
                    bufferName = string.Format("{0}/{1}={2}", bufferName, searchArguements[index], searchFilters[index]);
                }

                // Set the name if it was populated
                if (!string.IsNullOrEmpty(bufferName))
                {
                    _activeBuffer.name = bufferName;
                }
            }

            UpdateTabVisuals(_activeBuffer);
            // The tab is refilled from DebugConsole's stored messages, so the results include
            // lines logged before the search.
            PopulateActiveBuffer();
            UnityCustomOutputVisualHandler();



        }

        void PopulateActiveBuffer()
        {
            // Main is never refilled, since it already receives every message directly.
            if (this._activeBuffer != this._mainBuffer)
            {
                this._activeBuffer.buffer.Clear();
                // Filter output is routed into this buffer only during the replay and unregistered
                // afterwards, so later messages go through UnityCustomMessageHandler's own
                // registration.
                this._activeBuffer.searchFilter.RegisterSearchOutput(SearchResults);

                for (int logIndex = 0; logIndex < DebugConsole.MessageBufferSize; ++logIndex)
                {
                    this._activeBuffer.ProcessLine(DebugConsole.GetMessage(logIndex), true);
                }

                this._activeBuffer.searchFilter.RegisterSearchOutput(null);
            }
        }

        /// <summary>
        /// Used during filtering. We doing filtering a message can be logged which will then be the last message 
        /// filtered if it fits. This result cannot be ommitted.
        /// </summary>
        /// <param name="searchResults"></param>
        void SearchResults(string searchResults)
        {
            // Each report from the filter is wrapped as a SPECIAL line with no system, so it
            // appears in the tab alongside the matching messages.
            this._activeBuffer.ProcessLine(new LogInfo(searchResults, MessageFilter.SPECIAL, string.Empty, null), false);
        }

        // Utilities

        bool IsValidSearchArgument(string arg)
        {
            // Matching ignores case, and SearchHandler lower-cases the key before applying it.
            switch (arg.ToLower())
            {
                case (SEARCH_TYPE):
                case (SEARCH_TEXT):
                case (SEARCH_SYSTEM):
                case (SEARCH_ID):
                    return true;
                default:
                    return false;
            }
        }

        MessageFilter[] ParseMessageFilter(string str)
        {
            List<MessageFilter> filters = new List<MessageFilter>();
            for (int index = 0; index < str.Length; ++index)
            {
                // The letters e, w, s and l select the ERROR, WARNING, SUCCESS and LOG filters;
                // for example "el" selects errors and logs.
                if (DebugConsoleHelpers.Contains(str, "e")) filters.Add(MessageFilter.ERROR);
                if (DebugConsoleHelpers.Contains(str, "w")) filters.Add(MessageFilter.WARNING);
                if (DebugConsoleHelpers.Contains(str, "s")) filters.Add(MessageFilter.SUCCESS);
                if (DebugConsoleHelpers.Contains(str, "l")) filters.Add(MessageFilter.LOG);
            }

            return filters.ToArray();
        }

        string[] ParseStringFilter(string rawArgs)
        {
            // Splits comma lists and trims each entry; for example "a, b,,c " becomes "a", "b",
            // "c".
            string[] args = rawArgs.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            for (int argIndex = 0; argIndex < args.Length; ++argIndex)
            {
                args[argIndex] = args[argIndex].Trim();
            }

            return args;
        }

		public void OnFPSChanged()
		{
            var val = fpsDropdown.value;
            // Dropdown option 0 targets 60 fps and option 1 targets 30 fps; any other option keeps
            // the current target.
            if(val == 0)
                Application.targetFrameRate = 60;
            else if(val == 1)
                Application.targetFrameRate = 30;
			// vSync is turned off because while it is on Unity ignores targetFrameRate.
			QualitySettings.vSyncCount = 0;
            Debug.Log("TargetFPS = " + Application.targetFrameRate);
        }

        #endregion

        #region GUI Event Handlers
        public void GUILogButton()
        {
            isDisplayed = !isDisplayed;
            mainPanel.SetActive(isDisplayed);
            menuView.gameObject.SetActive(isDisplayed);
            if (!isDisplayed)
            {
                // Closing the console also closes the command view.
                exeCmdView.Dismiss();
            }

            if (_isTextOutputEnabled)
            {
                scrollBarObject.SetActive(isDisplayed);
                textOutputObject.SetActive(isDisplayed);
            }
        }

        public void GUIOnScroll(float value)
        {
            UpdateOutputText();
        }

        void BuiltInCommandHandler(string commandInfo)
        {

            // The part before the split is the command and the part after it, if there is one, is
            // passed on as options, for example the search text for find.
            string[] rawCommandOptions = DebugConsoleHelpers.SplitOnFirstDot(commandInfo);
            string command = string.Empty;
            string options = string.Empty;

            // Not a full command
            if (rawCommandOptions.Length == 0) { return; }

            // Get the command
            command = rawCommandOptions[0];

            // Do we have options
            if (rawCommandOptions.Length > 1) { options = rawCommandOptions[1]; }

            // Determine the command
            switch (command.ToLower())
            {
                case (CMD_SEARCH):
                    {
                        SearchHandler(options);
                        break;
                    }
                case (CMD_SEARCH_CLEAR_ALL):
                    {
                        ClearAllSearches();
                        break;
                    }
                case (CMD_SEARCH_CLEAR):
                    {
                        ClearSearchInCurrentTab();
                        break;
                    }
                case (CMD_EMAIL_DUMP):
                    {
                        EmailDump();
                        break;
                    }
                case (CMD_EMAIL_ERRORS):
                    {
                        EmailErrors();
                        break;
                    }
                case (CMD_HELP):
                    {
                        DebugConsole.CommandHelp(options, m_DIContainer);
                        break;
                    }
                default:
                    {
                        // Anything that is not a built-in command goes to DebugConsole with the
                        // full original text, not the lower-cased command.
                        DebugConsole.CommandHandler(commandInfo, m_DIContainer);
                        break;
                    }
            }

        }

        void ClearAllSearches()
        {
            // Empties, unfilters and renames tabs 1 to 3, and switches the view back to Main.
            for (int index = 1; index < _customBuffers.Length; ++index)
            {
                _customBuffers[index].buffer.Clear();
                _customBuffers[index].ClearFilters();
                _customBuffers[index].ResetName();
                GUISetActiveBuffer(MAIN_TAB_INDEX);
            }

        }

        void ClearSearchInCurrentTab()
        {
            // Main has no filters, so the command does nothing there. On a filtered tab, the tab
            // stays active with no filters and is refilled from the stored messages.
            if (_activeBuffer != _mainBuffer)
            {
                _activeBuffer.buffer.Clear();
                _activeBuffer.ClearFilters();
                _activeBuffer.ResetName();
                UpdateTabVisuals(_activeBuffer);
                PopulateActiveBuffer();
                UnityCustomOutputVisualHandler();
            }
        }


        #region Unity Editor Callback
        public void GUIOnEndEdit(string val)
        {
            BuiltInCommandHandler(val);
        }
        #endregion
        #endregion

        #region User Interface

        public void GUISetActiveBuffer(int index)
        {
            // The index comes from the tab buttons: 0 is Main and 1 to 3 are the filtered tabs.
            _activeBuffer = _customBuffers[index];
            UpdateTabVisuals(index);
            PopulateActiveBuffer();
            UnityCustomOutputVisualHandler();
        }

        void UpdateTabVisuals(int selectedIndex)
        {

            // Indexes tabTexts and _customBuffers with each button index, so both need at least as
            // many entries as tabButtons.
            for (int index = 0; index < tabButtons.Length; ++index)
            {
                tabTexts[index].text = _customBuffers[index].name;

                if (index == selectedIndex)
                {
                    // Green marks the tab being viewed, yellow marks another tab holding a search
                    // and white marks a free tab.
                    tabButtons[index].image.color = Color.green;
                }
                else if (_customBuffers[index].isSearchInUse)
                {
                    tabButtons[index].image.color = Color.yellow;
                }
                else
                {
                    tabButtons[index].image.color = Color.white;
                }
                    

            }
        }

        void UpdateTabVisuals(DebugConsoleBuffer buffer)
        {
            // Finds the buffer's tab index and redraws the tabs; a buffer that is not in the array
            // leaves them unchanged.
            for (int index = 0; index < _customBuffers.Length; ++index)
            {
                if (_customBuffers[index] == buffer)
                {
                    UpdateTabVisuals(index);
                    return;
                }
            }

        }
        #endregion

        #region DebugVisual Ability
        public void UpdateDebugVisual()
        {
            // A missing key reads as 0, so the console canvas starts hidden until it is turned on.
            var show = PlayerPrefs.GetInt(KEY_ENABLE, 0) == 1;
            if (_canvas != null)
                _canvas.enabled = show;
        }

        public void Enable(bool enable)
        {
            // The flag is applied at once and then saved so it also holds on the next launch.
            PlayerPrefs.SetInt(KEY_ENABLE, enable ? 1 : 0);
            UpdateDebugVisual();
            PlayerPrefs.Save();
        }

        public bool EnableDebugVisual
        {
            get { return _canvas.enabled; }
        }
        #endregion
    }
}
