/*
 * Pairs a token type with its list of string parameters.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LanvaTia.Widget
{
    public class TextTagToken
    {
        public TokenType type;
        public List<String> paramList;
    }
}
