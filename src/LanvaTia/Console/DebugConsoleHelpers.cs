/*
 * Static string helpers for the console: SplitOnFirstDot separates a command name from its
 * argument text, and Contains/ContainsAll give the case-insensitive substring tests behind keyword
 * search.
 */
using System;
namespace LanvaTia.Console
{
    class DebugConsoleHelpers
    {
        public DebugConsoleHelpers()
        {
        }

        /// <summary>
        /// Always returns one or two elements, e.g. "Help.show stats" gives ["Help","show stats"],
        /// while "Help." and "Help" both give ["Help"].
        /// </summary>
        public static string[] SplitOnFirstDot(string str)
        {
            int firstDotIndex = str.IndexOf(".");
            if (firstDotIndex == -1)
            {
                return new string[] { str };
            }

            string firstStr = str.Substring(0, firstDotIndex);
            if (firstDotIndex + 1 >= str.Length)
            {
                return new string[] { firstStr };
            }
            string secondStr = str.Substring(firstDotIndex + 1);
            return new string[] { firstStr, secondStr };
        }

        public static string[] ParseArgs(string args, char c = ' ')
        {
            char[] cArr = { c };
            return args.Split(cArr, StringSplitOptions.RemoveEmptyEntries);
        }

        public static bool Contains(string str, string keyword)
        {
            // Ordinal and case-insensitive; an empty keyword matches any string, since IndexOf
            // returns 0.
            return !(str.IndexOf(keyword, StringComparison.OrdinalIgnoreCase) == -1);
        }

        /// <summary>
        /// True only when every keyword is present; an empty keyword array returns true.
        /// </summary>
        public static bool ContainsAll(string str, string[] keywords)
        {
            for (int i = 0; i < keywords.Length; i++)
            {
                if (!Contains(str, keywords[i]))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
