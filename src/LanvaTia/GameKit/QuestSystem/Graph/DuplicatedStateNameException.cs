using Framework.Graph.Data;
using LanvaTia.App.Data;
using LanvaTia.App.Session;
using TinyJSON;
using Framework.Graph.Visualize.Core;
using ConditionalExpression;

namespace LanvaTia.GameKit.QuestSystem.Graph {
/// <summary>
/// Thrown for a state name that is used more than once.
/// </summary>
public class DuplicatedStateNameException : System.Exception {
    public DuplicatedStateNameException (string message) : base(message) {}
}
}
