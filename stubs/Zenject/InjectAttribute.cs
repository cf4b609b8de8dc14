// Stand-in for Zenject's [Inject] attribute and the namespaces src/ names only in using lines (ModestTree, Zenject.Internal).
using System;

namespace Zenject
{
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.Constructor)]
	public class InjectAttribute : Attribute
	{
	}

	public class ZenjectException : Exception
	{
		public ZenjectException(string message) : base(message) { }
		public ZenjectException(string message, Exception inner) : base(message, inner) { }
	}

	// What is being resolved and for whom; used by src/Zenject's BindingCondition and IProvider.
	public class InjectContext
	{
		public Type MemberType;
		public string MemberName;
		public Type ObjectType;
		public DiContainer Container;

		public override string ToString() => ObjectType == null ? MemberType.FullName : $"{MemberType.FullName} for {ObjectType.FullName}.{MemberName}";
	}

	public class TypeValuePair
	{
		public Type Type;
		public object Value;
	}
}

namespace Zenject.Internal { }

namespace ModestTree { }
