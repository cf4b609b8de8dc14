/*
 * Immutable pair of a runtime Type and an integer id, set by the constructor and read through
 * get-only properties.
 */
using System;


namespace LanvaTia.Console
{
	public class TypeIdentifier
	{
		private Type _type;
		private int _typeID;
		public TypeIdentifier(Type type, int typeID)
		{
			_type = type;
			_typeID = typeID;
		}
		
		private TypeIdentifier(){}
		
		public Type type {
			get {
				return _type;
			}
		}
		
		public int typeID {
			get {
				return _typeID;
			}
		}
	}
}
