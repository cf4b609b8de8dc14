// Stand-in for Zenject's type analysis: finds [Inject] members through the whole class hierarchy.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Zenject
{
	static class ZenReflection
	{
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<Type, List<MemberInfo>> s_Members = new Dictionary<Type, List<MemberInfo>>();

		// Fields and properties first, then methods; base classes before derived ones.
		public static List<MemberInfo> Members(Type type)
		{
			lock (s_Members)
			{
				if (s_Members.TryGetValue(type, out var list)) return list;
				var chain = new List<Type>();
				for (var t = type; t != null && t != typeof(object); t = t.BaseType) chain.Insert(0, t);
				list = new List<MemberInfo>();
				foreach (var t in chain)
				{
					list.AddRange(t.GetFields(Declared).Where(IsInject));
					list.AddRange(t.GetProperties(Declared).Where(IsInject));
				}
				foreach (var t in chain)
					list.AddRange(t.GetMethods(Declared).Where(IsInject));
				s_Members[type] = list;
				return list;
			}
		}

		public static ConstructorInfo Constructor(Type type)
		{
			var ctors = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (ctors.Length == 0)
				throw new ZenjectException($"{type.FullName} has no constructor.");
			return ctors.FirstOrDefault(IsInject)
				?? ctors.Where(c => c.IsPublic).OrderBy(c => c.GetParameters().Length).FirstOrDefault()
				?? ctors.OrderBy(c => c.GetParameters().Length).First();
		}

		public static FieldInfo BackingField(PropertyInfo property) =>
			property.DeclaringType.GetField($"<{property.Name}>k__BackingField", Declared)
			?? throw new ZenjectException($"[Inject] property {property.DeclaringType.FullName}.{property.Name} has no setter.");

		static bool IsInject(MemberInfo member) => member.IsDefined(typeof(InjectAttribute), false);
	}
}
