using UnityEngine;
using CalviVio;

namespace PRIVEREL
{
	/// <summary>
	/// The player walking the dungeon: the character stays at the centre of the screen while the
	/// map scrolls under it.
	/// </summary>
	public class DungeonExplorer : Singleton<DungeonExplorer>
	{
		/// <summary>
		/// Player初期化: centres the character and turns it to face down.
		/// </summary>
		public void Initialize()
		{
			DungeonLoader.Instance.rootTransformCharacter.localPosition = Vector3.zero;
			DungeonUnit.Instance.ChangeDirection(Direction.Down);
		}
	}
}
