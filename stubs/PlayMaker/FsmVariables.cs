// Stand-in for PlayMaker's variables (HutongGames.PlayMaker): named values held by an FSM or globally, shared by reference.
using System;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	// In an action, UseVariable with a Name binds the field to the FSM's variable of that name, or else to the global one
	// (made if not yet set, like a global declared in PlayMaker's globals);
	// UseVariable with no Name, or a field the data leaves out, is "None".
	[Serializable]
	public abstract class NamedVariable
	{
		public string Name;
		public bool UseVariable;

		public bool IsNone => UseVariable && string.IsNullOrEmpty(Name);
		internal abstract object Raw { get; }
		public override string ToString() => Raw?.ToString() ?? "";
	}

	[Serializable] public class FsmBool : NamedVariable { public bool Value; internal override object Raw => Value; }
	[Serializable] public class FsmInt : NamedVariable { public int Value; internal override object Raw => Value; }
	[Serializable] public class FsmFloat : NamedVariable { public float Value; internal override object Raw => Value; }
	[Serializable] public class FsmObject : NamedVariable { public UnityEngine.Object Value; internal override object Raw => Value; }
	[Serializable] public class FsmGameObject : NamedVariable { public GameObject Value; internal override object Raw => Value; }
	[Serializable] public class FsmVector3 : NamedVariable { public Vector3 Value; internal override object Raw => Value; }

	[Serializable]
	public class FsmString : NamedVariable
	{
		public string Value = "";
		internal override object Raw => Value;
		public static implicit operator FsmString(string value) => new FsmString { Value = value };
	}

	[Serializable]
	public class FsmVariables
	{
		public FsmBool[] BoolVariables = new FsmBool[0];
		public FsmInt[] IntVariables = new FsmInt[0];
		public FsmFloat[] FloatVariables = new FsmFloat[0];
		public FsmString[] StringVariables = new FsmString[0];
		public FsmObject[] ObjectVariables = new FsmObject[0];
		public FsmGameObject[] GameObjectVariables = new FsmGameObject[0];
		public FsmVector3[] Vector3Variables = new FsmVector3[0];

		// Process-wide; a variable is created the first time it is asked for.
		public static FsmVariables GlobalVariables { get; } = new FsmVariables();

		public FsmBool GetFsmBool(string name) => Get(ref BoolVariables, name, true);
		public FsmObject GetFsmObject(string name) => Get(ref ObjectVariables, name, true);

		internal NamedVariable Lookup(Type type, string name, bool create)
		{
			if (type == typeof(FsmBool)) return Get(ref BoolVariables, name, create);
			if (type == typeof(FsmInt)) return Get(ref IntVariables, name, create);
			if (type == typeof(FsmFloat)) return Get(ref FloatVariables, name, create);
			if (type == typeof(FsmString)) return Get(ref StringVariables, name, create);
			if (type == typeof(FsmObject)) return Get(ref ObjectVariables, name, create);
			if (type == typeof(FsmGameObject)) return Get(ref GameObjectVariables, name, create);
			if (type == typeof(FsmVector3)) return Get(ref Vector3Variables, name, create);
			return null;
		}

		static T Get<T>(ref T[] list, string name, bool create) where T : NamedVariable, new()
		{
			list ??= new T[0];
			foreach (var v in list)
				if (v != null && v.Name == name) return v;
			if (!create) return null;
			var made = new T { Name = name };
			Array.Resize(ref list, list.Length + 1);
			list[list.Length - 1] = made;
			return made;
		}
	}
}
