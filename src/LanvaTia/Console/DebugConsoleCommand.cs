using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace LanvaTia.Console
{
    /// <summary>
    /// Concrete commands are found by reflection and must be named with the "Command" suffix to
    /// appear in the help list.
    /// </summary>
    public abstract class DebugConsoleCommand
    {
        public delegate void DebugConsoleCommandDelegate(DebugConsoleCommand cmd);
        DebugConsoleCommandDelegate _retainFunction;
        DebugConsoleCommandDelegate _releaseFunction;

        //All commands must implement a help information function and the process function for executing said command.
        public abstract string HelpInfo();
        public abstract void Execute(string[] args);

        protected DebugConsoleCommand() { }

        public void SetRetentionDelegates(DebugConsoleCommandDelegate retain, DebugConsoleCommandDelegate release)
        {
            // Delegates are set once and only as a non-null pair; later calls are ignored.
            if( (_retainFunction == null) && (_releaseFunction == null)
                && (retain != null) && (release != null) )
            {
                _retainFunction = retain;
                _releaseFunction = release;
            }
        }

        public virtual string[] ParseArgs( string argsStr)
        {   
            // Splits on spaces and drops empty entries, so repeated spaces give no blank
            // arguments; a null string throws.
            return argsStr.Split(new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
        }

        //This is a method for instantiating & set up logic pertinent to the command constructor that does not require a monobehaviour.
        public virtual void InitData() { }

        //This is a method for extracting pertinent options for a given command based off provided field name string. 
        public virtual List<string> ValuesOf(string fieldName) { return null; }


        //Optional: - A command can retain itself until it releases itself.
        protected void Retain()
        {
            if(_retainFunction != null)
            {
                _retainFunction(this);
            }
        }

        /// <summary>
        /// Public so outside code can release a retained command; does nothing unless delegates
        /// were set.
        /// </summary>
        public void Release()
        {
            if( _releaseFunction != null)
            {
                _releaseFunction(this);
            }
        }
    }
}
