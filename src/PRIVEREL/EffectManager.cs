// TODO(battle): shell for the whole-tree compile; the battle area writes the real class from its callers.
using System.Collections.Generic;
using UnityEngine;
using CalviVio;

namespace PRIVEREL
{
	public class EffectManager : SingletonMonoBehaviour<EffectManager>
	{
		public void Init()
		{
		}

		public EffectPlayer CreateEffect(EffectID id, Vector3 position, Quaternion rotation)
		{
			return null;
		}
	}
}
