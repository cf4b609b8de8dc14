/*
 * Field attribute that carries a single Type in listType.
 */
using System;
using UnityEngine;

public class OrderedListAttribute : PropertyAttribute
{
    public Type listType;
    public OrderedListAttribute(Type type)
    {
        listType = type;
    }
}
