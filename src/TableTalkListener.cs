/// <summary>
/// Listener for table-talk lines, told apart from other listeners by CharacterID.
/// </summary>
public interface TableTalkListener {
    string CharacterID();
    void Message(string message, string anim, float duration); //duration is how long you want the message to be on the screen for.
}
