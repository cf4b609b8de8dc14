namespace LanvaTia.Widget
{
    /// <summary>
    /// Kinds of TextTagToken: plain words, or one of the {tag} commands a Writer acts on.
    /// </summary>
    public enum TokenType
    {
        Words,                  // text to type out
        Clear,                  // {c}
        WaitForInputAndClear,   // {wc}
        LoadCharacter,          // {loadcharacter=id}
        CharacterShow,          // {charactershow=true|false}
        CharacterPosition,      // {characterpos=left|right}
        CharacterAction,        // {characteraction=animation[,true to loop]}
        CustomEvent,            // {event=name,arg,...}
        CustomPause,            // {pause=seconds}
    }
}
