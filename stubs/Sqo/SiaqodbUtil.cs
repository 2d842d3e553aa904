// Replacement for the Siaqodb object database: maintenance of a store folder.
using System.IO;

namespace Sqo
{
	public static class SiaqodbUtil
	{
		/// <summary>
		/// Rewrites every type file of the store in the folder compactly: records sorted by OID,
		/// one per line, duplicates of an OID reduced to the last one, files of types without
		/// records and leftover temporary files removed. Records and OIDs stay the same. A folder
		/// that does not exist holds no store, so there is nothing to do.
		/// </summary>
		public static void Shrink(string path, ShrinkType type)
		{
			string folder = Siaqodb.FolderKey(path);
			if (!Directory.Exists(folder))
			{
				return;
			}
			Siaqodb.ShrinkFolder(folder);
		}
	}
}
