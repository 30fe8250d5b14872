using CalviVio;
using UnityEngine;
using PRIVEREL;

namespace PRIVEREL
{
	/// <summary>
	/// 斬撃演出のオブジェクトプール
	/// </summary>
	public class EnemyWeaponTrailPool : SingletonMonoBehaviour<EnemyWeaponTrailPool>
	{
		ObjectPool pool;
		
		void AwakeSingleton()
		{
			// Pooled trail objects are kept under this GameObject.
			pool = new ObjectPool( gameObject );
		}
		
		/// <summary>
		/// 指定数のオブジェクトプールを作成する
		/// </summary>
		/// <param name="key"></param>
		/// <param name="obj"></param>
		/// <param name="num"></param>
		public void Pool( int key, GameObject obj, int num )
		{
			pool.Pool( key, obj, num );
		}
		
		/// <summary>
		/// 利用できるオブジェクトを生成（複製）して取り出す
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public EnemyWeaponTrail Pop( int key )
		{
			GameObject obj = pool.Pop( key );
			// The pooled prefab must have an EnemyWeaponTrail component, otherwise this returns
			// null.
			return obj.GetComponent<EnemyWeaponTrail>();
		}
		
		/// <summary>
		/// オブジェクトプールに返す
		/// </summary>
		/// <param name="obj"></param>
		public void Push( GameObject obj )
		{
			// The object must come from this pool's Pop.
			pool.Push( obj );
		}
	}
}
