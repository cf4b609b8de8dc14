/*
 * Strips a root prefix from an absolute path, returning false and leaving the output untouched
 * when the path lacks that prefix.
 */
using UnityEngine;

namespace LanvaTia.App.Core
{
	public class PathUtil 
	{
		public PathUtil ()
		{
		}

		public static bool ToRelativePath( string rootPath, string absolutepath, ref string relativepath)
		{
			if( absolutepath.StartsWith( rootPath ) )
			{
				relativepath = absolutepath.Substring( rootPath.Length );
				return true;
			}
			return false;
		}
	}
}
