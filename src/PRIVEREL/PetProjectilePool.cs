/*
 * Singleton around an ObjectPool built on this GameObject at startup. Pool registers objects under
 * a key, Pop returns one as a PetProjectile, and Push returns one.
 */
using CalviVio;
using UnityEngine;

namespace PRIVEREL
{
	public class PetProjectilePool : SingletonMonoBehaviour<PetProjectilePool>
	{
		private ObjectPool pool;

		private void AwakeSingleton()
		{
			pool = new ObjectPool( gameObject );
		}

		public void Pool( int key, GameObject obj, int num )
		{
			pool.Pool( key, obj, num );
		}

		public PetProjectile Pop( int key )
		{
			GameObject projectile = pool.Pop( key );
			return projectile.GetComponent<PetProjectile>();
		}

		public void Push( GameObject obj )
		{
			pool.Push( obj );
		}
	}
}
