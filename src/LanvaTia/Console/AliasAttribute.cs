/*
 * Class-only attribute that carries one name string, fixed when the attribute is constructed.
 */
using System;

namespace LanvaTia.Console
{
    [AttributeUsage(AttributeTargets.Class)]
    public class AliasAttribute : Attribute
    {
        public AliasAttribute(string name)
        {
            this.Name = name;
        }

        public string Name { get; private set; }
    }
}
