/*
 * Plays one jingle from an inspector-set list by position. An index at or past the list end is
 * ignored.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AudioFramework;

namespace PRIVEREL
{
	public class PlayJingleNumber : MonoBehaviour
	{
		public List<JingleId> _jingleIds = new List<JingleId>();
		public void PlayJingleSound( int index )
		{
			if ( index < _jingleIds.Count ) {
				SoundManager.PlayJingle( _jingleIds[index] );
			}
		}
	}
}
