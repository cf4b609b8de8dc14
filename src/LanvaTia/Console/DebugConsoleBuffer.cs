/*
 * A named, filterable view of log messages, stored as display-ready lines. ProcessLine checks an
 * entry against the search filter, strips rich-text tags and splits it on newlines. Each piece is
 * then wrapped with Unity's TextGenerator under the buffer's settings, and every wrapped line is
 * stored as its own LogInfo. GetContent re-colours a window of those lines for display, and the
 * Dump methods flatten the buffer into plain text. Filter changes go through this class so that
 * isSearchInUse tracks whether any criterion was set since the last ClearFilters.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;

namespace LanvaTia.Console
{

    /// <summary>
    /// Base console buffer for storing a set of log messages and their subsequent settings.
    /// </summary>
    public class DebugConsoleBuffer
    {
        #region Members & Properties
        /// <summary>
        /// Holds wrapped display lines, not the original messages, so one logged message may fill
        /// several slots.
        /// </summary>
        private CircularBuffer<LogInfo> _buffer;
        public CircularBuffer<LogInfo> buffer
        {
            get { return _buffer; }
        }

        private TextGenerationSettings _textGenerationSettings;
        public TextGenerationSettings textGenerationSettings
        {
            get { return _textGenerationSettings; }
        }

        private CustomSearchFilter _searchFilter;
        public CustomSearchFilter searchFilter
        {
            get { return _searchFilter; }
        }

        private bool _isSearchInUse = false;
        public bool isSearchInUse
        {
            get { return _isSearchInUse; }
        }

        /// <summary>
        /// Set once at construction; ResetName copies it back into the editable name.
        /// </summary>
        private string _defaultName = string.Empty;
        private string _name = string.Empty;
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string defaultName
        {
            get { return _defaultName;}
        }
        #endregion

        public DebugConsoleBuffer(int size, string name, CustomSearchFilter searchFilter, TextGenerationSettings textGenSettings)
        {
            _buffer = new CircularBuffer<LogInfo>(size);
            _defaultName = name;
            _name = name;
            _searchFilter = searchFilter;
            _textGenerationSettings = textGenSettings;
        }

        /// <summary>
        /// Rules out building a buffer without its storage, filter and text settings.
        /// </summary>
        private DebugConsoleBuffer()
        {

        }

        #region Filter Settings

        public void AddKeywordFilter(string[] keywords)
        {
            _searchFilter.AddKeywordFilter(keywords);
            // Marks the search in use even when the filter ignored the input, e.g. a single NONE
            // message filter.
            _isSearchInUse = true;
        }

        public void AddMessageFilter(MessageFilter[] filterID)
        {
            for (int i = 0; i < filterID.Length; i++)
            {
                _searchFilter.AddMessageFilter(filterID[i]);
            }

            _isSearchInUse = true;
        }

        /// <summary>
        /// Stores each system lower-cased and then pulls in its subsystems recursively, e.g. "Sys1"
        /// adds "sys1" and then "sys1sub1", "sys1sub2" and "sys1sub3". The recursion stops there
        /// because subsystems have no subsystems of their own.
        /// </summary>
        public void AddSystemFilter(string[] systemNames)
        {
            for (int i = 0; i < systemNames.Length; i++)
            {
                string[] subSystemCollection = null;
                // The check skips names already stored, so repeated systems do not trigger the
                // subsystem expansion again.
                if ( !_searchFilter.FilterContainsSystem( systemNames[i].ToLower() ) )
                {
                    //We've got a new system entered, add it to our list.
                    _searchFilter.AddSystemFilter( systemNames[i].ToLower() );

                    //Figure out any associated subsystems related to the given system.
                    subSystemCollection = DebugConsole.GetRelatedSubSystems(systemNames[i]);
                    //If we actually have a collection of subsystems. Then we also add them to the filter
                    if( subSystemCollection != null)
                    {
                        AddSystemFilter(subSystemCollection);
                    }
                }
            }

            _isSearchInUse = true;
        }

        public void AddTypeFilter(string[] types)
        {
            for (int i = 0; i < types.Length; i++)
            {
                _searchFilter.AddTypeFilter(types[i]);
            }

            _isSearchInUse = true;
        }

        public void ClearFilters()
        {
            _searchFilter.ClearFilters();
            _isSearchInUse = false;

        }
        #endregion

        #region Rich Text Filtering
        /// <summary>
        /// Filters for pairs of rich text elements.
        /// </summary>
        Regex frontColorFilter = new Regex(@"<\s*\w*\s*color.*?>");
        /// <summary>
        /// The lazy .*? in each opening pattern stops at the first '&gt;', so attributes go too,
        /// e.g. "&lt;color=red&gt;Hi&lt;/color&gt;" becomes "Hi".
        /// </summary>
        Regex backColorFilter = new Regex(@"<\s*\w*\s*/color>");
        Regex frontBoldFilter = new Regex(@"<\s*\w*\s*b.*?>");
        Regex backBoldFilter = new Regex(@"<\s*\w*\s*/b>");
        Regex frontItalicsFilter = new Regex(@"<\s*\w*\s*i.*?>");
        Regex backItalicsFilter = new Regex(@"<\s*\w*\s*/i>");
        Regex frontSizeFilter = new Regex(@"<\s*\w*\s*size.*?>");
        Regex backSizeFilter = new Regex(@"<\s*\w*\s*/size>");

        /// <summary>
        /// Removes rich text formatting from the current line of text. 
        /// </summary>
        private string RemoveRichText(string msg)
        {
            // Colour, bold, italic and size tags are removed in that order before wrapping, so
            // markup characters do not count toward line width.
            msg = frontColorFilter.Replace(msg, string.Empty);
            msg = backColorFilter.Replace(msg, string.Empty);
            msg = frontBoldFilter.Replace(msg, string.Empty);
            msg = backBoldFilter.Replace(msg, string.Empty);
            msg = frontItalicsFilter.Replace(msg, string.Empty);
            msg = backItalicsFilter.Replace(msg, string.Empty);
            msg = frontSizeFilter.Replace(msg, string.Empty);
            msg = backSizeFilter.Replace(msg, string.Empty);

            return msg;
        }
        #endregion

        public void ResetName()
        {
            _name = _defaultName;
        }

        #region Buffer Manipulation
        /// <summary>
        /// Function for extracting and concatentating a specific range of log messages from the set buffer.
        /// </summary>
        public string GetContent(int topIndex, int numViewableLines)
        {
            string fullString = string.Empty;

            // A negative top index is clamped to zero; a top index past the end yields an empty
            // string.
            if( topIndex < 0 )
            {
                topIndex = 0;
            }

            for (int i = topIndex, stopIndex = topIndex + numViewableLines; (i < stopIndex) && (i < _buffer.Length); i++)
            {
                // Colour is reapplied here because ProcessLine stored the text with its tags
                // stripped.
                fullString += ApplyColorTags(_buffer[i].message, _buffer[i].filterID, _buffer[i].systemName);
                if ((i < (stopIndex - 1)) && (i < (_buffer.Length - 1)))
                {
                    fullString += "\n";
                }
            }

            return fullString;
        }

        /// <summary>
        /// Function for supplying the current log message with a selected color based on it's system tag or message filter identifier.
        /// </summary>
        public string ApplyColorTags( string message, MessageFilter filterID, string system = "")
        {
            string colorCode;
            switch (filterID)
            {
                case MessageFilter.LOG:
                    if( !string.IsNullOrEmpty(system) ) 
                    {
                        // A system name gives a hex colour from DebugConsole, which falls back to
                        // white for unknown systems; colours for other filters ignore the system.
                        colorCode = DebugConsole.GetSystemColorCode(system);
                    }
                    else
                    { 
                        colorCode = "white";
                    }
                    break;
                case MessageFilter.WARNING:
                    colorCode = "orange";
                    break;
                case MessageFilter.ERROR:
                    colorCode = "red";
                    break;
                case MessageFilter.SUCCESS:
                    colorCode = "green";
                    break;
                case MessageFilter.SPECIAL:
                    colorCode = "cyan";
                    break;
                default:
                    colorCode = "grey";
                    break;
            }
            return string.Format( "<color={0}>{1}</color>", colorCode, message);
        }

        public void ProcessLine( LogInfo logInfo, bool filterMessage = true )
        {
            // Passing false skips the search, so the entry is stored unconditionally and no type
            // summary is produced.
            if(filterMessage)
            {
                //If we have a search filter active, then filter against the raw log info
                if(!_searchFilter.Allowed(logInfo))
                {
                    return;
                }
            }
            
            //Strip out rich text formatting from the message.
            string msgNoColor = RemoveRichText(logInfo.message);

            // Each source line is wrapped on its own, so an embedded newline always starts a new
            // stored line.
            string[] msgTokens = msgNoColor.Split('\n');
            for (int i = 0; i < msgTokens.Length; i++)
            {
                ProcessLineToken(msgTokens[i], logInfo.filterID, logInfo.systemName, logInfo.typeID);
            }
        }

        private void ProcessLineToken(string msg, MessageFilter id, string systemName, TypeIdentifier typeID = null)
        {
            //Format each message into appropriate lines
            TextGenerator trueLines = new TextGenerator();
            // TextGenerationSettings is a struct, so this changes only this buffer's copy of the
            // settings passed to the constructor.
            _textGenerationSettings.horizontalOverflow = HorizontalWrapMode.Wrap;
            trueLines.Populate(msg, _textGenerationSettings);

            IList<UILineInfo> lines = trueLines.lines;
            for (int i = 0; i < lines.Count; i++)
            {
                int startCharIndex = lines[i].startCharIdx;
                // Each line runs from its own start index to the next line's start, and the last
                // runs to the end of the text. E.g. "abcdef" wrapped at indices 0 and 3 gives
                // "abc" and "def".
                int endCharIndex = msg.Length;

                if ((i + 1) < lines.Count)
                {
                    endCharIndex = lines[i + 1].startCharIdx;
                }
                int lineLength = endCharIndex - startCharIndex;
                _buffer.Add(new LogInfo(msg.Substring(startCharIndex, lineLength), id, systemName, typeID));
            }
        }
        #endregion

        #region File Output
        /// <summary>
        /// Function that formats all data from the set buffer into a single string.
        /// </summary>
        public string DumpMessage( bool includeColor = false )
        {
            string fullMsg = string.Empty;
            // Starts at LOG, so a blank line comes before the first entry only when it is not LOG,
            // and again at every later change of filter type.
            MessageFilter dumpFilter = MessageFilter.LOG;
            for( int i = 0; i < buffer.Length; i++)
            {
                LogInfo nextLog = buffer[i];
                string nextMsg = nextLog.message;

                // Only colour tags are stripped; bold, italic and size markup is kept in the dump.
                if( !includeColor )
                {
                    //First, we strip out all pertinent rich text data
                    Regex frontColorFilter = new Regex(@"<\s*\w*\s*color.*?>");
                    Regex backColorFilter = new Regex(@"<\s*\w*\s*/color>");
                    nextMsg = frontColorFilter.Replace(nextMsg, string.Empty);
                    nextMsg = backColorFilter.Replace(nextMsg, string.Empty);
                }

                //Second, we space things out if the message filter type has changed for the next message.
                if (nextLog.filterID != dumpFilter)
                {
                    fullMsg += "\n";
                    dumpFilter = nextLog.filterID; 
                }

                fullMsg += nextMsg + "\n";
            }
            return fullMsg;
        }

        /// <summary>
        /// Lists ERROR lines alone, colour tags stripped, one per line and without the blank-line
        /// grouping of DumpMessage.
        /// </summary>
        public string DumpErrorMessages()
        {
            string errorMsgs = string.Empty;
            for (int i = 0; i < buffer.Length; i++)
            {
                LogInfo nextLog = buffer[i];

                if ( nextLog.filterID != MessageFilter.ERROR) continue;
                string nextMsg = nextLog.message;
                //First, we strip out all pertinent rich text data
                Regex frontColorFilter = new Regex(@"<\s*\w*\s*color.*?>");
                Regex backColorFilter = new Regex(@"<\s*\w*\s*/color>");
                nextMsg = frontColorFilter.Replace(nextMsg, string.Empty);
                nextMsg = backColorFilter.Replace(nextMsg, string.Empty);

                errorMsgs += nextMsg + "\n";
            }

            return errorMsgs;
        }
        #endregion
    }
}
