/*
 * Drives a visual effect layer on a screen. It plays named states on one Animator, and can wait
 * for them to finish. It also swaps the material on every Image and Spine SkeletonGraphic beneath
 * this object, using an effect id looked up in a serialized list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UniLinq;
using System;

namespace PRIVEREL
{
	public class AdventureScreenEffect : MonoBehaviour
	{
		/// <summary>
		/// Entries are looked up by effectId; when several share an id, the first in list order
		/// wins.
		/// </summary>
		[SerializeField] private List<AdventureScreenEffectItem> _effects;
		[SerializeField] private Animator _animator;
		public Animator animator {get{return _animator;}}


		// Methods ___________________________

		public void PlayAnimation( string animationName )
		{
			_animator.Play( animationName );
		}

		public IEnumerator PlayAnimationAndWaitRoutine( string animationName )
		{
			_animator.Play( animationName );
			// Lets one frame pass after Play so the new state is active before waiting on it.
			yield return 0;

			yield return new CalviVio.WaitForAnimation( _animator, 0 );
		}

		public IEnumerator ChangeMaterialRoutine( string effectId )
		{
			Material nextMaterial = null;
			// An unknown id leaves nextMaterial null, so every image and skeleton below is given a
			// null material.
			if ( _effects.Any( x => x.effectId == effectId ) )
			{
				var target = _effects.Where( x => x.effectId == effectId ).First();
				nextMaterial = target.material;
			}

			var images = new List<Image>( gameObject.GetComponentsInChildren<Image>() );
			images.ForEach( x => x.material = nextMaterial );

			var skeletons = new List<Spine.Unity.SkeletonGraphic>( gameObject.GetComponentsInChildren<Spine.Unity.SkeletonGraphic>() );
			skeletons.ForEach( x => x.material = nextMaterial );

			yield return 0;
		}
	}

	[Serializable]
	public class AdventureScreenEffectItem
	{
		public string effectId = string.Empty;
		public Material material;
	}
}
