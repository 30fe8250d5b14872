// TODO(character): shell for the whole-tree compile; the character area writes the real class from its callers.
using UnityEngine;
using CalviVio;

namespace PRIVEREL
{
	public class CharacterView : SingletonMonoBehaviour<CharacterView>
	{
		public void startCharacterview()
		{
		}

		public void UpdateUI()
		{
		}
	}
}
