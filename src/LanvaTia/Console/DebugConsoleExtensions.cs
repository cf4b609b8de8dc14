/*
 * Extension-method forms of the object logging calls, usable as obj.LogNote(...) on any object.
 * Each is marked Conditional("EnableDebugLog"), so calls to it are dropped at compile time unless
 * that symbol is defined.
 */
using UnityEngine;
using System.Diagnostics;

namespace LanvaTia.Console
{
    public static class DebugConsoleExtensions
    {
        #region Log Extension Calls
        /// <summary>
        /// The attribute applies at each call site, so argument expressions are not evaluated when
        /// the symbol is undefined.
        /// </summary>
        [Conditional("EnableDebugLog")]
        public static void LogNote(this System.Object obj, string message, string system = "")
        {
        }

        [Conditional("EnableDebugLog")]
        public static void LogError(this System.Object obj, string message, string system = "")
        {
        }

        [Conditional("EnableDebugLog")]
        public static void LogWarning(this System.Object obj, string message, string system = "")
        {
        }

        [Conditional("EnableDebugLog")]
        public static void LogSuccess(this System.Object obj, string message, string system = "")
        {
        }

        #endregion

    }
}
