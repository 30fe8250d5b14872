/*
 * Singleton front over an ObjectPool of weapon objects keyed by int, owned by this object. Pop
 * returns the pooled object's WeaponBase component.
 */
using UnityEngine;
using CalviVio;

namespace PRIVEREL
{
public class WeaponPool : CalviVio.SingletonMonoBehaviour<WeaponPool>
{
	private ObjectPool	pool;

	/// 生成時の処理
	private void AwakeSingleton()
	{
		pool = new ObjectPool(this.gameObject);
	}

	/// プールの中をチェック
	public bool IsRegistered(int key)
	{
		return pool.IsRegistered(key);
	}

	/// プールに積む
	public void Pool(int key, GameObject obj, int num)
	{
		pool.Pool(key , obj, num);
	}

	/// プールからウェポンを取得
	public WeaponBase Pop(int key)
	{
		GameObject	obj = pool.Pop(key);

		return obj.GetComponent<WeaponBase>();
	}

	/// プールにウェポンを格納
	public void Push(GameObject obj)
	{
		pool.Push(obj);
	}
}

}	// namespace PRIVEREL
