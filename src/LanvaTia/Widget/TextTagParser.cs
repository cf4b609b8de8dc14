/*
 * Tokenize walks the brace groups of the text from left to right. The text between two groups
 * becomes a Words token, and each group with a known name becomes a command token carrying its
 * trimmed parameters. Writer.Write runs the returned list in order, so the tokens keep the order
 * they had in the text.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace LanvaTia.Widget
{
    /// <summary>
    /// Splits writer text into words and {tag} commands. A tag is {name} or {name=p1,p2,...}; an
    /// unknown tag is kept as words, braces included.
    /// </summary>
    public static class TextTagParser
    {
        /// <summary>
        /// A match may hold no brace inside, so in "{a{b}}" only "{b}" is a tag and "{a" and "}"
        /// stay in the words.
        /// </summary>
        private static readonly Regex TagPattern = new Regex(@"\{[^{}]*\}");

        /// <summary>
        /// The keys are lowercase and the name is lowercased and trimmed before lookup, so "{ Pause
        /// =2}" finds CustomPause.
        /// </summary>
        private static readonly Dictionary<string, TokenType> Tags = new Dictionary<string, TokenType>
        {
            { "c", TokenType.Clear },
            { "wc", TokenType.WaitForInputAndClear },
            { "loadcharacter", TokenType.LoadCharacter },
            { "charactershow", TokenType.CharacterShow },
            { "characterpos", TokenType.CharacterPosition },
            { "characteraction", TokenType.CharacterAction },
            { "event", TokenType.CustomEvent },
            { "pause", TokenType.CustomPause },
        };

        public static List<TextTagToken> Tokenize(string text)
        {
            List<TextTagToken> tokens = new List<TextTagToken>();
            // Null or empty text gives an empty list, not one empty Words token.
            if (string.IsNullOrEmpty(text))
            {
                return tokens;
            }

            int position = 0;
            foreach (Match match in TagPattern.Matches(text))
            {
                // This is the text from the end of the previous match to this one; AddWords drops
                // it when empty, so adjacent tags add no empty token.
                AddWords(tokens, text.Substring(position, match.Index - position));
                position = match.Index + match.Length;

                // The braces are cut off. For "{pause=1.5}", tag is "pause=1.5", equals is 5, name
                // is "pause" and the parameters are ["1.5"].
                string tag = match.Value.Substring(1, match.Length - 2);
                int equals = tag.IndexOf('=');
                string name = (equals < 0 ? tag : tag.Substring(0, equals)).Trim().ToLowerInvariant();
                TokenType type;
                if (!Tags.TryGetValue(name, out type))
                {
                    AddWords(tokens, match.Value);
                    continue;
                }

                TextTagToken token = new TextTagToken();
                token.type = type;
                // paramList is never null; a tag without '=' has none, while "{event=}" has one
                // empty parameter because Split returns [""].
                token.paramList = new List<string>();
                if (equals >= 0)
                {
                    foreach (string param in tag.Substring(equals + 1).Split(','))
                    {
                        token.paramList.Add(param.Trim());
                    }
                }
                tokens.Add(token);
            }
            // The text after the last match, or the whole text when nothing matched.
            AddWords(tokens, text.Substring(position));
            return tokens;
        }

        private static void AddWords(List<TextTagToken> tokens, string words)
        {
            if (words.Length == 0)
            {
                return;
            }
            TextTagToken token = new TextTagToken();
            token.type = TokenType.Words;
            token.paramList = new List<string> { words };
            tokens.Add(token);
        }
    }
}
