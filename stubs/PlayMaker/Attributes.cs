// Stand-in for PlayMaker's action attributes (HutongGames.PlayMaker): editor hints, kept for the actions' declarations.
using System;

namespace HutongGames.PlayMaker
{
	public enum UIHint { None, Variable, Script }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActionCategoryAttribute : Attribute
	{
		/// <summary>
		/// This stub drops the category; PlayMaker's attribute keeps it.
		/// </summary>
		public ActionCategoryAttribute(string category) { }
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string text) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RequiredFieldAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class UIHintAttribute : Attribute
	{
		public UIHintAttribute(UIHint hint) { }
	}
}
