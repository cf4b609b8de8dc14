/*
 * The two positions, LEFT and RIGHT, that a narrative character command accepts.
 */
using System;

namespace LanvaTia.Console
{
    public enum NarrativeCharPosCmd
    {
        LEFT,
        RIGHT
    }
}
