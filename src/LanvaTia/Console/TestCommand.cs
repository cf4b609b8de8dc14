/*
 * Two console commands under the System category with empty Execute bodies: a hidden TestCommand,
 * and TestMenuCommand, whose four typed fields appear in its help text.
 */
using UnityEngine;
using Zenject;

using LanvaTia.Console;
using UnityEngine.UI;
using LanvaTia.App.Core.Data;


namespace LanvaTia.Console
{
    [Category("System")]
    [Alias("Test")]
    [Hide]
    internal class TestCommand : DebugConsoleCommand
    {
        public override void Execute(string[] args)
        {

        }

        public override string HelpInfo()
        {
            return "Test command which generates a basic message of each type.";
        }
    }

    [Category("System","Test")]
    [Alias("Test")]
    public class TestMenuCommand : DebugConsoleCommand
    {
        public int intArg;
        public float floatArg;
        public string stringArg;
        public bool boolArg;

        public override void Execute(string[] args)
        {
        }

        /// <summary>
        /// Echoes the current values of the four fields, one per line, after a HelpInfo header.
        /// </summary>
        public override string HelpInfo()
        {
            return "HelpInfo"
            + "\n IntArg: " + intArg 
            + "\n FloatArg: " + floatArg 
            + "\n StringArg: " + stringArg
            + "\n BoolArg : " + boolArg
            ;

            
        }



    }
}
