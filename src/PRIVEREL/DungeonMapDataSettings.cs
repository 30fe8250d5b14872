/*
 * Stores two directory paths as a Unity asset, both empty by default.
 */
using UnityEngine;

namespace PRIVEREL
{
	public class DungeonMapDataSettings : ScriptableObject
	{
		public string exportDataDirectory = string.Empty;

		public string convertDataDirectory = string.Empty;
	}
}
