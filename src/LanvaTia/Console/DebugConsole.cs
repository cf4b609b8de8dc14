/*
 * Static hub for in-game logging and console commands. Log calls add a LogInfo entry to a
 * 500-entry raw buffer, tagging it with a per-type TypeIdentifier when an object is given. The
 * optional CustomMessageHandling delegate then receives the entry, and CustomOutputDisplay redraws
 * the view, or the entry is echoed to the Unity console when no display is registered. Commands
 * follow a separate path: typed text becomes a class name and is looked up in a lazily built index
 * of DebugConsoleCommand subclasses. The command is then created, injected through Zenject, parsed
 * and executed. A retention list keeps it alive if it asks to be. Unity's own log stream can also
 * be routed into the buffer.
 */
using System.Diagnostics;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

namespace LanvaTia.Console
{
    public static class DebugConsole
    {
        /// <summary>
        /// Subsystem tags that exist within the console messaging system. 
        /// </summary>
        public static class SubSystem
        {
            /// <summary>
            /// Subsystem tags; each has a colour in _systemToColorCode and is grouped under a
            /// System entry in _systemToSubSystems.
            /// </summary>
            public static readonly string SYSTEM1SUB1 = "Sys1Sub1";
            public static readonly string SYSTEM1SUB2 = "Sys1Sub2";
            public static readonly string SYSTEM1SUB3 = "Sys1Sub3";

            public static readonly string SYSTEM2SUB1 = "Sys2Sub1";
            public static readonly string SYSTEM2SUB2 = "Sys2Sub2";
            public static readonly string SYSTEM2SUB3 = "Sys2Sub3";
        }

        /// <summary>
        /// This nested class hides the System namespace inside DebugConsole, which is why framework
        /// types here are written as global::System.
        /// </summary>
        public static class System
        {
            public static readonly string SYSTEM1 = "Sys1";
            public static readonly string SYSTEM2 = "Sys2";
        }

        /// <summary>
        /// Receives each new entry right after it is buffered.
        /// </summary>
        public delegate void MessageFormattingDelegate(LogInfo logInfo);
        /// <summary>
        /// Replaces the Unity-console echo when registered.
        /// </summary>
        public delegate void OutputVisualDisplayDelegate();
        #region Memebers & Properties

        /// <summary>
        /// Capacity of the raw message buffer shared by every Log overload.
        /// </summary>
        private static readonly int BUFFER_SIZE = 500;
        private static CircularBuffer<LogInfo> _rawMessageBuffer = new CircularBuffer<LogInfo>(BUFFER_SIZE);

        #region Type Identifier

        /// <summary>
        /// Dictionary that stores a coresponding TypeIdentifierHandler associated with a specific Type class. 
        /// </summary>
        private static Dictionary<global::System.Type, TypeIdentifierHandler> _typeToRefHandler = new Dictionary<global::System.Type, TypeIdentifierHandler>();

        #endregion

        #region Retained Commands

        /// <summary>
        /// Holds strong references to commands that called Retain, keeping them reachable after
        /// CommandHandler returns until they call Release.
        /// </summary>
        private static List<DebugConsoleCommand> _retainedCommands = new List<DebugConsoleCommand>();

        #endregion

        #region Available Commands Indexing
        /// <summary>
        /// These three fields stay null until FindAllCommands first runs, then are reused for the
        /// rest of the run.
        /// </summary>
        private static List<string> _allCommandNames;
        private static Dictionary<string, global::System.Type> _allCommands;
        private static string _allCommandNamesHelpInfo;

        /// <summary>
        /// Reading this builds the command index on first access.
        /// </summary>
        public static Dictionary<string, global::System.Type> AllCommands
        {
            get 
            {
                FindAllCommands();
                return _allCommands;
            }
        }

        #endregion

        public static int MessageBufferSize
        {
            get { return _rawMessageBuffer.Length; }
        }

        public static LogInfo GetMessage(int index)
        {
            return _rawMessageBuffer[index];
        }

        #endregion

        #region System & SubSystem Tags
        /// <summary>
        /// Dictionary that takes in a System name and returns an associated
        /// collection of SubSystems bound to it. 
        /// </summary>
        private static Dictionary<string, string[]> _systemToSubSystems = new Dictionary<string, string[]>(global::System.StringComparer.InvariantCultureIgnoreCase);

        /// <summary>
        /// Dictionary that takes in a System(Sys#Sub#) name and returns an associated
        /// color code, which is then applied to the raw console output data. 
        /// </summary>
        private static Dictionary<string, string> _systemToColorCode = new Dictionary<string, string>(global::System.StringComparer.InvariantCultureIgnoreCase);

        /// <summary>
        /// Guards the one-time fill; calling MapSystemMessages twice would throw, since
        /// Dictionary.Add rejects duplicate keys.
        /// </summary>
        private static bool _areSystemsMapped = false;

        /// <summary>
        /// Function that fills our dictionary tables with information pertaining to set systems in addition to their subsystems.
        /// </summary>
        private static void MapSystemMessages()
        {
            //Sub-System Color Mapping
            _systemToColorCode.Add(SubSystem.SYSTEM1SUB1,"FF00FF");//Magenta
            // Both tables were built with a case-insensitive comparer, so lookups such as
            // "sys1sub2" match too.
            _systemToColorCode.Add(SubSystem.SYSTEM1SUB2,"FF4DFF");//Light Magenta
            _systemToColorCode.Add(SubSystem.SYSTEM1SUB3,"FF99FF");//Light light Magenta
            _systemToColorCode.Add(SubSystem.SYSTEM2SUB1,"CCFF33");//Yellow
            _systemToColorCode.Add(SubSystem.SYSTEM2SUB2,"DBFF70");//Light Yellow
            _systemToColorCode.Add(SubSystem.SYSTEM2SUB3,"EBFFAD");//Light Light Yellow

            //System to Sub-System Mapping.
            _systemToSubSystems.Add(System.SYSTEM1, new string[]{ SubSystem.SYSTEM1SUB1, SubSystem.SYSTEM1SUB2, SubSystem.SYSTEM1SUB3 });
            // Only these two systems have subsystem lists; any other name gets null from
            // GetRelatedSubSystems.
            _systemToSubSystems.Add(System.SYSTEM2, new string[]{ SubSystem.SYSTEM2SUB1, SubSystem.SYSTEM2SUB2, SubSystem.SYSTEM2SUB3 });

            _areSystemsMapped = true;
        }

        /// <summary>
        /// Function for grabbing a specific System(Sys#Sub#) occurence's color.
        /// </summary>
        public static string GetSystemColorCode( string systemName )
        {
            // Tables are filled lazily on the first lookup.
            if( !_areSystemsMapped ) { MapSystemMessages();}
            if(_systemToColorCode.ContainsKey( systemName ) )
            {
                // Adds a leading # and an FF alpha suffix, e.g. "Sys2Sub1" gives "#CCFF33FF".
                return string.Format("#{0}FF", _systemToColorCode[systemName]);
            }
            return "#FFFFFFFF";//Unable to find the system name in our dictionary. Return standard white.
        }

        /// <summary>
        /// Function for grabbing all relevant subsystems to a given system tag. 
        /// </summary>
        public static string[] GetRelatedSubSystems( string systemName)
        {
            // Callers such as DebugConsoleBuffer.AddSystemFilter treat a null result as "no
            // subsystems".
            if( !_areSystemsMapped ) { MapSystemMessages();}
            if( _systemToSubSystems.ContainsKey( systemName ) )
            {
                return _systemToSubSystems[systemName];
            }
            return null;//Unable to find the system name
        }

        #endregion

        #region Log Manipulation
        /// <summary>
        /// Function for pushing a message into our global message buffer.
        /// </summary>
        private static void Log(global::System.Object obj, string msg, MessageFilter id = MessageFilter.LOG, string systemName = "")
        {
            // A null object falls back to the plain overload, so the entry gets no TypeIdentifier.
            if (obj == null)
            {
                Log(msg, id, systemName);
                return;
            }

            //Obtain ref to dictionary to grab the coresponding Reference Handler
            global::System.Type refType = obj.GetType();

            //Attempts to check if this is the first time the current type has been referenced.
            if (!_typeToRefHandler.ContainsKey(refType))
            {
                // The lookup is by exact runtime type, so a subclass gets its own handler separate
                // from its base type.
                _typeToRefHandler.Add(refType, new TypeIdentifierHandler());
            }

            //Obtain reference coresponding to the given object instance.
            TypeIdentifier newTypeID = _typeToRefHandler[refType].ObtainReferenceID(obj);

            // The entry must be buffered before the custom handler reads the buffer's last index
            // below.
            GenerateLogInfo(msg, id, systemName, newTypeID);
            
            if( CustomMessageHandling != null )
            { 
                CustomMessageHandling(_rawMessageBuffer[_rawMessageBuffer.Length - 1]);
            }
            // Runs on every log call, so a registered display is redrawn once per message.
            UpdateOutputVisuals();
        }

        /// <summary>
        /// Function for placing a new standard message into the global message buffer.
        /// </summary>
        private static void Log(string msg, MessageFilter id = MessageFilter.LOG, string systemName = "")
        {
            // Same sequence as the object overload, without a TypeIdentifier.
            GenerateLogInfo(msg,id,systemName);

            if( CustomMessageHandling != null )
            {
                CustomMessageHandling(_rawMessageBuffer[_rawMessageBuffer.Length - 1]);
            }
            UpdateOutputVisuals();
        }

        /// <summary>
        /// Every public Log* method is Conditional: the compiler drops calls to it, arguments
        /// included, unless EnableDebugLog is defined where the call is made. The private Log
        /// overloads used by command handling are not affected.
        /// </summary>
        [Conditional("EnableDebugLog")]
        public static void LogNote(string message, string systemName = "")
        {
            Log(message, MessageFilter.LOG, systemName);
        }

        [Conditional("EnableDebugLog")]
        public static void LogError(string message, string systemName = "")
        {
            Log(message, MessageFilter.ERROR, systemName);
        }

        [Conditional("EnableDebugLog")]
        public static void LogWarning(string message, string systemName = "")
        {
            Log(message, MessageFilter.WARNING, systemName);
        }

        [Conditional("EnableDebugLog")]
        public static void LogSuccess(string message, string systemName = "")
        {
            Log(message, MessageFilter.SUCCESS, systemName);
        }

        [Conditional("EnableDebugLog")]
        public static void LogSpecial(string message, string systemName = "")
        {
            Log(message, MessageFilter.SPECIAL, systemName);
        }
        #endregion

        #region Logi Creation Helpers

        /// <summary>
        /// Function for formatting a message into a populated LogInfo object & place it within the global message buffer.
        /// </summary>
        private static void GenerateLogInfo(string formattedMsg, MessageFilter id, string systemName = "", TypeIdentifier typeIdentifier = null)
        {
            // The only place entries enter the raw buffer.
            _rawMessageBuffer.Add(new LogInfo(formattedMsg, id, systemName, typeIdentifier));
        }

        #endregion

        #region Data Insertion & Formatting Management
        /// <summary>
        /// Function for push new messages to the output handler and update the visuals.
        /// </summary>
        private static void UpdateOutputVisuals()
        {
            // A registered display replaces the Unity-console echo completely; the two never both
            // run for one message.
            if (CustomOutputDisplay != null)
            {
                CustomOutputDisplay();
            }
            else
            {
                DefaultOutputVisualLog();
            }
        }

        /// <summary>
        /// Holds a single delegate; a new registration replaces the previous one, and passing null
        /// turns it off.
        /// </summary>
        public static void RegisterCustomMessageHandler(MessageFormattingDelegate messageFormatter)
        {
            CustomMessageHandling = messageFormatter;
        }

        public static void RegisterCustomVisualOutputHandler(OutputVisualDisplayDelegate outputHandler)
        {
            CustomOutputDisplay = outputHandler;
        }

        #endregion

        #region Retention Cycling
        /// <summary>
        /// List.Contains keeps a command from being listed twice, so one Release removes it fully.
        /// </summary>
        private static void RetainCommand(DebugConsoleCommand debugCommand)
        {
            if(!_retainedCommands.Contains(debugCommand))
            {
                _retainedCommands.Add(debugCommand);
            }
        }

        private static void ReleaseCommand(DebugConsoleCommand debugCommand)
        {
            if(_retainedCommands.Contains(debugCommand) )
            {
                _retainedCommands.Remove(debugCommand);
            }
        }

        #endregion

        #region Command Handling & Stripping

        /// <summary>
        /// Builds the class name a typed command maps to: the text is lower-cased, split on spaces,
        /// and each word is capitalised. E.g. "show stats" or "SHOW STATS" gives
        /// "ShowStatsCommand". Because of the lower-casing, "myCmd" gives "MycmdCommand", and empty
        /// input gives just "Command".
        /// </summary>
        private static string CommandInputStringToClassName( string cmdStr )
        {
            string cmdLower = cmdStr.ToLower();
            string[] tokenArray = cmdLower.Split( new char[] { ' ' }, global::System.StringSplitOptions.RemoveEmptyEntries);
            string cmdClassName = string.Empty;

            for( int i = 0; i < tokenArray.Length; i++)
            {
                string nextToken = tokenArray[i];
                // RemoveEmptyEntries guarantees each token has at least one character, so
                // nextToken[0] is in range.
                cmdClassName += global::System.Char.ToUpper(nextToken[0]) + nextToken.Substring(1);
            }
            cmdClassName += "Command";
            return cmdClassName;
        }

        /// <summary>
        /// The text before the first dot names the command and the rest is its argument string,
        /// e.g. "Help.show stats" runs HelpCommand with "show stats".
        /// </summary>
        public static void CommandHandler(string commandInfo, Zenject.DiContainer m_DIContainer)
        {
            FindAllCommands();
            string[] commmandTokens = DebugConsoleHelpers.SplitOnFirstDot( commandInfo );
            if( commmandTokens.Length == 0 )
            {
                Log("Invalid debug command entered.", MessageFilter.SPECIAL);
                return;
            }

            // Lookup is by simple class name plus "Command", so a subclass whose name lacks that
            // suffix can never be reached from typed input.
            string cmdClassName = CommandInputStringToClassName( commmandTokens[0] );

            global::System.Type commandType = null;
            if (_allCommands.ContainsKey(cmdClassName))
            {
                commandType = _allCommands[cmdClassName];
            }
            else
            {
                Log(string.Format("<b>{0} is not a valid command.</b>", cmdClassName), MessageFilter.SPECIAL);
                return;
            }

            string args = string.Empty;
            if (commmandTokens.Length > 1)
            {
                args = commmandTokens[1];
            }

            CommandHandler(commandType, args, m_DIContainer);
        }

        /// <summary>
        /// If CreateInstance throws, the instance stays null and the next overload ignores it. If
        /// only Inject throws, the command still runs without its injections.
        /// </summary>
        public static void CommandHandler(global::System.Type commandType, string arguments, Zenject.DiContainer m_DIContainer)
        {

            DebugConsoleCommand commandInstance = null;
            try
            {
                commandInstance = global::System.Activator.CreateInstance(commandType) as DebugConsoleCommand;
                m_DIContainer.Inject(commandInstance);
            }
            catch (global::System.Exception)
            {
            }

            CommandHandler(commandInstance, arguments);
        }

        public static void CommandHandler(DebugConsoleCommand unfuddleCmd, string arguments)
        {
            if( unfuddleCmd != null )
            {
                // A command accepts only its first non-null pair of delegates, so repeated runs of
                // the same instance do not rebind them.
                unfuddleCmd.SetRetentionDelegates(RetainCommand, ReleaseCommand);

                // Each command may override ParseArgs; by default the argument string is split on
                // spaces.
                string[] args = unfuddleCmd.ParseArgs(arguments);
                unfuddleCmd.Execute(args);
            }
        }

        public static void CommandHelp( string commandName, Zenject.DiContainer m_DIContainer )
        {
            FindAllCommands();

            // An empty name logs the help list built in FindAllCommands.
            if (string.IsNullOrEmpty(commandName))
            {
                Log(_allCommandNamesHelpInfo, MessageFilter.SPECIAL);
            }
            else
            {
                string cmdClassName = CommandInputStringToClassName( commandName );

                global::System.Type commandType = null;
                if (_allCommands.ContainsKey(cmdClassName))
                {
                    commandType = _allCommands[ cmdClassName ];
                }
                else
                {
                    Log(string.Format("<b> No help info available! {0} is not a valid command.</b>", commandName), MessageFilter.SPECIAL);
                    return;
                }

                DebugConsoleCommand commandInstance = null;
                try
                {
                    // Injected as for running it, since a help text may read the command's injected members.
                    commandInstance = global::System.Activator.CreateInstance(commandType) as DebugConsoleCommand;
                    m_DIContainer.Inject(commandInstance);
                }
                catch (global::System.Exception)
                {

                }

                if (commandInstance != null)
                {
                    // Shows the class name, e.g. "ShowStatsCommand: ..." rather than the typed
                    // words.
                    Log(string.Format("{0}: {1}", cmdClassName, commandInstance.HelpInfo()),MessageFilter.SPECIAL);
                }
                else
                {
                    Log(string.Format("<b>{0} command encountered an error while attempting to extract it's help information!</b>",commandName),MessageFilter.SPECIAL);
                }
            }
        }

        /// <summary>
        /// Function for generating a list of available commands and information on said commands. 
        /// </summary>
        private static void FindAllCommands()
        {
            // Built once; later calls return immediately.
            if( (_allCommandNames != null) && (_allCommands != null) )
            {
                return;
            }

            _allCommandNamesHelpInfo = "-- List Of Commands --";
            _allCommandNames = new List<string>();
            _allCommands = new Dictionary<string, global::System.Type>();

            global::System.Reflection.Assembly myAssembly = global::System.Reflection.Assembly.GetExecutingAssembly();
            global::System.Type baseType = typeof(DebugConsoleCommand);

            // Only the executing assembly is scanned, so commands defined in other assemblies are
            // not found.
            global::System.Type[] assemblyClassTypes = myAssembly.GetTypes();
            for( int i = 0; i < assemblyClassTypes.Length; i++)
            {
                // Any concrete subclass of DebugConsoleCommand in this assembly counts; abstract
                // bases cannot be created, so they are not commands.
                if( (assemblyClassTypes[i] != baseType) && baseType.IsAssignableFrom(assemblyClassTypes[i]) && !assemblyClassTypes[i].IsAbstract )
                {
                    global::System.Type nextClassType = assemblyClassTypes[i];
                    _allCommandNames.Add( nextClassType.Name );
                    // Keyed by simple name, so two commands with the same class name in different
                    // namespaces make Dictionary.Add throw.
                    _allCommands.Add(nextClassType.Name, nextClassType);
                }
            }
            _allCommandNames.Sort();

            string nextCmdFormatted = string.Empty;
            for( int i = 0; i < _allCommandNames.Count; i++)
            {
                nextCmdFormatted = string.Empty;

                for (int c = 0; c < _allCommandNames[i].Length; c++)
                {
                    // Inserts a space before each capital letter except the first, e.g.
                    // "ShowStatsCommand" gives "Show Stats Command".
                    if (char.IsUpper(_allCommandNames[i][c]) && nextCmdFormatted.Length > 0)
                    {
                        nextCmdFormatted += " " + _allCommandNames[i][c];
                    }
                    else
                    {
                        nextCmdFormatted += _allCommandNames[i][c];
                    }
                }

                // Only names ending in " Command" appear in the list, with that suffix cut, e.g.
                // "Show Stats".
                if (nextCmdFormatted.EndsWith(" Command"))
                {
                    nextCmdFormatted = nextCmdFormatted.Substring(0, nextCmdFormatted.Length - " Command".Length);
                    if (_allCommandNamesHelpInfo != string.Empty)
                    {
                        _allCommandNamesHelpInfo += "\n";
                    }

                    _allCommandNamesHelpInfo += nextCmdFormatted;
                }
            }
            _allCommandNamesHelpInfo += "\n-- Enter 'Help.(command name)' for more information on a specific command.";
        }
        #endregion

        #region Log Extensions

        [Conditional("EnableDebugLog")]
        public static void LogNote(global::System.Object obj, string message, string systemName = "")
        {
            Log(obj, message, MessageFilter.LOG, systemName);
        }

        [Conditional("EnableDebugLog")]
        public static void LogError(global::System.Object obj, string message, string systemName = "")
        {
            Log(obj, message, MessageFilter.ERROR, systemName);
        }

        [Conditional("EnableDebugLog")]
        public static void LogWarning(global::System.Object obj, string message, string systemName = "")
        {
            Log(obj, message, MessageFilter.WARNING, systemName);
        }

        [Conditional("EnableDebugLog")]
        public static void LogSuccess(global::System.Object obj, string message, string systemName = "")
        {
            Log(obj, message, MessageFilter.SUCCESS, systemName);
        }

        #endregion

        #region Console Initialization

        [Conditional("EnableDebugLog")]
        public static void InitLandscape(Zenject.DiContainer injectContainer)
        {
            // Resources.Load finds the prefab by path under a Resources folder; Zenject then
            // injects the new object's components.
            var consoleViewPrefab = (GameObject)Object.Instantiate(Resources.Load("ConsoleLandscapeView"));
            injectContainer.InjectGameObject(consoleViewPrefab);
        }

        [Conditional("EnableDebugLog")]
        public static void InitPortrait(Zenject.DiContainer injectContainer)
        {
            var consoleViewPrefab = (GameObject)Object.Instantiate(Resources.Load("ConsolePortraitView"));
            injectContainer.InjectGameObject(consoleViewPrefab);
        }

        #endregion

        #region Unity Log Catcher

        /// <summary>
        /// Prevents subscribing HandleUnityLog more than once, which would record each Unity
        /// message once per extra subscription.
        /// </summary>
        private static bool _isUnityLoggingRegistered = false;
        private static bool _isAlreadyWarned = false;
        /// <summary>
        /// True only while DefaultOutputVisualLog is writing to the Unity console.
        /// </summary>
        private static bool _isEchoingToUnity = false;

        /// <summary>
        /// Routes Unity's own log messages into the console message buffer.
        /// </summary>
        public static void RegisterUnityLogging()
        {
            if (!_isUnityLoggingRegistered)
            {
                Application.logMessageReceived += HandleUnityLog;
                _isUnityLoggingRegistered = true;
            }
        }

        public static void DeregisterUnityLogging()
        {
            if (_isUnityLoggingRegistered)
            {
                Application.logMessageReceived -= HandleUnityLog;
                _isUnityLoggingRegistered = false;
            }
        }

        /// <summary>
        /// Assert and Exception are grouped with Error; those entries carry the stack trace ahead
        /// of the message text, while other types keep the message alone.
        /// </summary>
        public static void HandleUnityLog(string msg, string stackTrace, LogType type)
        {
            // Messages echoed by DefaultOutputVisualLog are already in the buffer.
            if (_isEchoingToUnity)
            {
                return;
            }
            MessageFilter filterType = MessageFilter.LOG;
            switch (type)
            {
                case LogType.Assert:
                case LogType.Error:
                case LogType.Exception:
                    filterType = MessageFilter.ERROR;
                    break;
                case LogType.Warning:
                    filterType = MessageFilter.WARNING;
                    break;
                case LogType.Log:
                    filterType = MessageFilter.LOG;
                    break;
            }
            if (filterType == MessageFilter.ERROR)
            {
                Log(stackTrace + msg, MessageFilter.ERROR);
            }
            else
            {
                Log(msg, filterType);
            }
        }
        #endregion

        #region Custom Reroute Delegates
        /// <summary>
        /// Public fields, so they can also be set or cleared directly, not only through the
        /// Register methods.
        /// </summary>
        public static MessageFormattingDelegate CustomMessageHandling;
        public static OutputVisualDisplayDelegate CustomOutputDisplay;
        #endregion

        #region Default Messaging Handling
        /// <summary>
        /// Default function for outputing debug logging into the Unity native message handling system.
        /// </summary>
        private static void DefaultOutputVisualLog()
        {
            // The newest entry sits at the last index, since this runs right after the Log call
            // that added it.
            LogInfo msg = _rawMessageBuffer[MessageBufferSize - 1];
            // Without this flag, a registered HandleUnityLog would receive each echoed message and
            // log it again, re-entering this method.
            _isEchoingToUnity = true;
            if( !_isAlreadyWarned )
            {
                _isAlreadyWarned = true;
                // Written as UnityEngine.Debug because System.Diagnostics also declares a Debug
                // type; this notice is shown once per run and, being logged while the flag is set,
                // is not buffered.
                UnityEngine.Debug.LogWarning("In-Game debug console not available. Using the Unity console instead.");
            }
            switch( msg.filterID)
            {
                case MessageFilter.ERROR:
                    UnityEngine.Debug.LogError(msg.message);
                    break; 
                case MessageFilter.WARNING:
                    UnityEngine.Debug.LogWarning(msg.message);
                    break;
                // SUCCESS, SPECIAL and LOG entries all appear as plain Unity logs.
                default:
                    UnityEngine.Debug.Log(msg.message);
                    break;
            }
            _isEchoingToUnity = false;
        }
        #endregion


    }
}
