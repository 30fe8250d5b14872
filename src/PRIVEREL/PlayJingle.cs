/*
 * Plays the inspector-chosen jingle through SoundManager on request.
 */
using UnityEngine;
using AudioFramework;

namespace PRIVEREL
{
	public class PlayJingle : MonoBehaviour
	{
		public JingleId _jingleId;
		public void PlayJingleSound()
		{
			SoundManager.PlayJingle( _jingleId );
		}
	}
}
