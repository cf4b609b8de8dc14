using LanvaTia.Console;

[Category("System")]
[Alias("Help")]
public class HelpCommand : DebugConsoleCommand
{
    /// <summary>
    /// An empty CommandName makes the help list every command.
    /// </summary>
    public string CommandName;

    public override void Execute(string[] args) { DebugConsole.CommandHelp(CommandName); }

    public override string HelpInfo()
    {
        return string.Format("Print info of command \n If CommandName is EMPTY ==> Print all command");
    }
}
