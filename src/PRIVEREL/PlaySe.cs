/*
 * Plays the inspector-chosen sound effect through SoundManager on request.
 */
using UnityEngine;
using AudioFramework;

namespace PRIVEREL
{
	public class PlaySe : MonoBehaviour
	{
		public SeId _seId;
		public void PlaySound()
		{
			SoundManager.PlaySe( _seId );
		}
	}
}
