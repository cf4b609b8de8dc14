/*
 * Console command that passes its CommandName field and the injected DI container to
 * DebugConsole.CommandHelp. Its help text says an empty name prints every command.
 */
using LanvaTia.Console;
using Zenject;

[Category("System")]
[Alias("Help")]
public class HelpCommand : DebugConsoleCommand
{
    public string CommandName;

    [Inject] DiContainer _container;

    public override void Execute(string[] args) { DebugConsole.CommandHelp(CommandName, _container); }

    public override string HelpInfo()
    {
        return string.Format("Print info of command \n If CommandName is EMPTY ==> Print all command");
    }
}
