using System;

namespace LanvaTia.App.Core.Data
{
	/// <summary>
	/// Marks a section that comes from the manifest and is never written to the player's save.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = false, Inherited = true)]
	public class DontSaveAttribute : Attribute
	{
	}
}
