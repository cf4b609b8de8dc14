/*
 * Defines a class-only attribute that holds a string prefix and a target type, both set once by
 * its constructor.
 */
using System;

[AttributeUsage(AttributeTargets.Class)]
public class GroupAttribute : Attribute
{
    public GroupAttribute(string prefix,
    Type target)
    {
        Prefix = prefix;
        Target = target;
    }

    public string Prefix { get; private set; }
    public Type Target { get; private set; }
}
