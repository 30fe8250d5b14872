// TODO(character): shell for the whole-tree compile; the character area writes the real class from its callers.
using System;
using UnityEngine;
using CalviVio;

namespace PRIVEREL
{
	public class CharacterTopPanel : SingletonMonoBehaviour<CharacterTopPanel>
	{
		public Action<CharacterTopEquipmentContent> onTapEquipment;

		public void UpdateParameterView()
		{
		}

		public void UpdateEquipmentView()
		{
		}

		public void ResetLayout()
		{
		}
	}
}
