using System;
namespace Framework.Graph.Visualize.Core
{
    /// <summary>
    /// Description of a graph action, shown by the graph editor.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class ActionInfoAttribute : Attribute
    {
      public string info;
      public ActionInfoAttribute(string info)
      {
          this.info = info;
      }
    }
}
