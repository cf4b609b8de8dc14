/*
 * Attaches a menu path and an optional node name, empty by default, to a class, at most once per
 * class.
 */
using System;
namespace Framework.Graph.Visualize.Core
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class CreateNodeMenuAttribute : Attribute
    {
      public string menuName;
      public string nodeName;
      public CreateNodeMenuAttribute(string menuName, string nodeName = "")
      {
          this.menuName = menuName;
          this.nodeName = nodeName;
      }
    }
}
