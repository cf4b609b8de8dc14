/*
 * Hidden console command that destroys the active scene GameObject whose name matches its
 * argument.
 */
using System;
using UnityEngine;

namespace LanvaTia.Console
{
	[Hide]
	class DeleteObjectCommand : DebugConsoleCommand
	{
		public DeleteObjectCommand()
		{
		}

		public override void Execute(string[] args)
		{
			// Any argument count other than one, or no match from GameObject.Find, leaves the
			// scene untouched.
			if (args.Length == 1)
			{
				GameObject o = GameObject.Find(args[0]);
				if (o != null)
				{
					UnityEngine.Object.Destroy(o);
				}
			}
		}

		public override string HelpInfo()
		{
			return "Locates the object matching the name provided and deletes it from the scene.";
		}
	}
}
