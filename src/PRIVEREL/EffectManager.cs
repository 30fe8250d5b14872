using System.Collections.Generic;
using CalviVio;
using UnityEngine;

namespace PRIVEREL
{
	/// <summary>
	/// Battle effects by EffectID: Init pools each effect prefab; CreateEffect hands one out at a
	/// position, and each is pooled again once it has finished playing.
	/// </summary>
	public class EffectManager : SingletonMonoBehaviour<EffectManager>
	{
		/// <summary>
		/// Effect prefabs, indexed by EffectID.
		/// </summary>
		[SerializeField]
		private EffectPlayer[] effectPrefabs;

		[SerializeField]
		private int poolNum = 10;

		private ObjectPool pool;
		private List<EffectPlayer> playingEffects = new List<EffectPlayer>();

		public void Init()
		{
			pool = new ObjectPool(gameObject);
			for (int i = 0; i < effectPrefabs.Length; i++)
			{
				pool.Pool(i, effectPrefabs[i].gameObject, poolNum);
			}
		}

		public EffectPlayer CreateEffect(EffectID id, Vector3 position, Quaternion rotation)
		{
			EffectPlayer effect = pool.Pop((int)id).GetComponent<EffectPlayer>();
			effect.transform.position = position;
			effect.transform.rotation = rotation;
			playingEffects.Add(effect);
			return effect;
		}

		private void Update()
		{
			for (int i = playingEffects.Count - 1; i >= 0; i--)
			{
				EffectPlayer effect = playingEffects[i];
				if (effect.IsFinished)
				{
					effect.Stop();
					playingEffects.RemoveAt(i);
					pool.Push(effect.gameObject);
				}
			}
		}
	}
}
