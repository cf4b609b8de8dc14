/*
 * Decides whether a LogInfo entry passes the active search, combining four criteria (keyword
 * groups, message filter IDs, system names and type-name suffixes). An entry must pass all four,
 * but within a criterion one match is enough, and a criterion with nothing set passes everything.
 * Allowed runs the checks in a fixed order. When the type check matches and an output target is
 * registered, it builds a one-line type summary. That summary goes to the SearchOutput delegate
 * only after every check has passed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LanvaTia.Console
{
    public class CustomSearchFilter
    {
        /// <summary>
        /// Receives the type summary text built by CheckTypeIDConditions.
        /// </summary>
        public delegate void SearchOutput( string searchResults );
        /// <summary>
        /// Set through RegisterSearchOutput; while null, no type summary is built or sent.
        /// </summary>
        private SearchOutput ResultsSearchOutput;

        /// <summary>
        /// Each element is one keyword group; a message must contain every keyword of at least one
        /// group.
        /// </summary>
        private List<string[]> _keywords = new List<string[]>();
        private List<MessageFilter> _filterID = new List<MessageFilter>();
        private List<string> _systems = new List<string>();
        private List<string> _types = new List<string>();
        /// <summary>
        /// Holds the type summary between CheckTypeIDConditions and the end of Allowed.
        /// </summary>
        private string _searchResultInfo = string.Empty;

        public CustomSearchFilter()
        {
            
        }

        #region Enable Filters

        /// <summary>
        /// Adds a keyword filter to the set of conditional filters.
        /// </summary>
        public void AddKeywordFilter( string[] keywords )
        {
            // Groups are not de-duplicated. An empty array makes a group that matches every
            // message, because ContainsAll returns true when it has no keywords to test.
            _keywords.Add( keywords );
        }

        /// <summary>
        /// Function for enabling a specific message filter to the set of conditional filters.
        /// </summary>
        public void AddMessageFilter( MessageFilter filterID )
        {
            // NONE is ignored, so it can never narrow the search; repeated IDs are stored once.
            if(filterID != MessageFilter.NONE )
            {
                if(!_filterID.Contains(filterID))
                {
                    _filterID.Add(filterID);
                }
            }
        }

        public void AddSystemFilter( string system )
        {
            if(!string.IsNullOrEmpty(system))
            {
                if(!_systems.Contains(system))
                {
                    _systems.Add(system);
                }
            }
        }

        public void AddTypeFilter( string type )
        {
            if(!string.IsNullOrEmpty(type))
            {
                if(!_types.Contains(type))
                {
                    _types.Add(type);
                }
            }
        }

        /// <summary>
        /// Exact, case-sensitive lookup against the stored names; null or empty input returns
        /// false.
        /// </summary>
        public bool FilterContainsSystem(string system)
        {
            if(!string.IsNullOrEmpty(system))
            {
                if(_systems.Contains(system))
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        /// <summary>
        /// Leaves the registered output delegate in place; only the four criteria are emptied.
        /// </summary>
        public void ClearFilters()
        {
            _keywords.Clear();
            _filterID.Clear();
            _systems.Clear();
            _types.Clear();
        }

        public void RegisterSearchOutput(SearchOutput resultsTarget)
        {
            ResultsSearchOutput = resultsTarget;
        }

        /// <summary>
        /// Function that filters to see if the log info is allowed to be viewed per the set search parameters.
        /// </summary>
        public bool Allowed(LogInfo logInfo)
        {
            // Cleared first so that a summary built during an earlier call is never sent for this
            // entry.
            _searchResultInfo = string.Empty;

            if( !CheckKeywordConditions(logInfo) )
            {
                return false;
            }

            if( !CheckFilterIDConditions(logInfo ) )
            {
                return false;
            }

            if( !CheckFilterSystemConditions( logInfo ) )
            {
                return false;
            }

            if( !CheckTypeIDConditions(logInfo) )
            {
                return false;
            }
            // Reached only when all four checks passed, so a type summary from an entry that later
            // failed is never sent.
            if( ResultsSearchOutput != null && _searchResultInfo != string.Empty)
            {
                ResultsSearchOutput(_searchResultInfo);
                // Reset after sending so the same summary is not delivered twice.
                _searchResultInfo = string.Empty;
            }
            return true;
        }

        private bool CheckKeywordConditions( LogInfo logInfo )
        {
            bool pass = false;
            if(_keywords.Count == 0)
            {
                pass = true;
            }
            else
            {
                for(int i = 0; i < _keywords.Count; i++)
                {
                    // Substring match ignoring case, e.g. groups [["load","fail"],["timeout"]]:
                    // "Load Failed" passes through the first group and "timeout reached" through
                    // the second.
                    if(DebugConsoleHelpers.ContainsAll(logInfo.message, _keywords[i]))
                    {
                        pass = true;
                        break;
                    }
                }
            }

            return pass;
        }

        private bool CheckFilterIDConditions( LogInfo logInfo )
        {
            bool pass = false;
            if (_filterID.Count == 0)
            {
                pass = true;
            }
            else
            {
                for (int i = 0; i < _filterID.Count; i++)
                {
                    if (logInfo.filterID == _filterID[i])
                    {
                        pass = true;
                        break;
                    }
                }
            }

            return pass;
        }

        /// <summary>
        /// Function for filtering out messages by any set system names. 
        /// </summary>
        private bool CheckFilterSystemConditions( LogInfo logInfo )
        {
            bool pass = false;
            // Entries with no system name always pass, even while system filters are set.
            if (string.IsNullOrEmpty(logInfo.systemName) || _systems.Count == 0)
            {
                pass = true;
            }
            else
            {
                for (int i = 0; i < _systems.Count; i++)
                {
                    if (logInfo.systemName == _systems[i])
                    {
                        pass = true;
                        break;
                    }
                }
            }

            return pass;
        }

        private bool CheckTypeIDConditions( LogInfo logInfo )
        {
            bool pass = false;
            // Entries without a TypeIdentifier always pass the type check.
            if( logInfo.typeID == null || _types.Count == 0)
            {
                pass = true;
            }
            else
            {
                // The full type name, including its namespace, so filters are matched as suffixes
                // of it.
                string nextType = logInfo.typeID.type.ToString();
                for( int i = 0; i < _types.Count; i++ )
                {
                    // Case-sensitive suffix test, e.g. filter "Player" matches "A.B.Player"; pass
                    // is overwritten on each pass of the loop, and the loop stops at the first
                    // hit.
                    pass = nextType.EndsWith(_types[i]);
                    if (pass) break;
                }
                if( pass && ResultsSearchOutput != null)
                {
                    // Keeps the text after the last dot, e.g. "A.B.Player" with UID 7 gives "--
                    // Type 'Player', UID: 7 --"; with no dot, LastIndexOf returns -1 and the whole
                    // name is kept.
                    int lastDot = nextType.LastIndexOf('.');
                    _searchResultInfo = string.Format("-- Type '{0}', UID: {1} --",
                                                       nextType.Substring( (lastDot+1) ), logInfo.typeID.typeID);
                }
            }
            return pass;
        }
    }
}
