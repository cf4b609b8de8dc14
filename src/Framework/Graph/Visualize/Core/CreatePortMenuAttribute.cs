using System;
namespace Framework.Graph.Visualize.Core
{
    /// <summary>
    /// Places a decision (a state's outgoing port) in the graph editor's port menu under menuName,
    /// labelled portName.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class CreatePortMenuAttribute : Attribute
    {
      public string menuName;
      public string portName;
      public CreatePortMenuAttribute(string menuName, string portName = "")
      {
          this.menuName = menuName;
          this.portName = portName;
      }
    }
}
