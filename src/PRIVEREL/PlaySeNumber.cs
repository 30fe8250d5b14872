/*
 * Plays one sound effect from an inspector-set list by position. Out-of-range indexes do nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using AudioFramework;

namespace PRIVEREL
{
	public class PlaySeNumber : MonoBehaviour
	{
		public List<SeId> _soundIds = new List<SeId>();
		public void PlaySound( int index )
		{
			if ( index < _soundIds.Count ) {
				SoundManager.PlaySe( _soundIds[index] );
			}
		}
	}
}
