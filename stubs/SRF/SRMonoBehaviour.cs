// Stand-in for the SRF library's base behaviour (namespace SRF).
using UnityEngine;

namespace SRF
{
	public abstract class SRMonoBehaviour : MonoBehaviour
	{
		public GameObject CachedGameObject
		{
			get { return gameObject; }
		}
	}
}
