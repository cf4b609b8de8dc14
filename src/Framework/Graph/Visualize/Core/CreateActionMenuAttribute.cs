using System;
namespace Framework.Graph.Visualize.Core
{
    /// <summary>
    /// Places a graph action in the graph editor's action menu under menuName, shown as actionName.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class CreateActionMenuAttribute : Attribute
    {
      public string menuName;
      public string actionName;
      public CreateActionMenuAttribute(string menuName, string actionName = "")
      {
          this.menuName = menuName;
          this.actionName = actionName;
      }
    }
}
