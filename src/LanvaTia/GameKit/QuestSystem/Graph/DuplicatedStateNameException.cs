/*
 * A plain exception type that carries only a message and adds no fields.
 */
using TinyJSON;
using Framework.Graph.Visualize.Core;

namespace LanvaTia.GameKit.QuestSystem.Graph {
public class DuplicatedStateNameException : System.Exception {
    public DuplicatedStateNameException (string message) : base(message) {}
}
}
