using System.Collections;

namespace PRIVEREL
{
	/// <summary>
	/// スキルI/F.
	/// </summary>
	public interface ISkill
	{
		/// スキルの開始処理.
		void Init(int id);

		/// 投げる直前.
		IEnumerator WillThrow(CharacterBase thrower, int index, WeaponParameterData param);
		/// 投擲された.
		void Thrown(WeaponBase weapon);
		/// ヒットした.
		void Hit(CharacterBase thrower, CharacterBase target, float damage);

		/// デフォルト以外の武器の軌跡に変更する.
		bool IsChangeTrailSkill();
	}
}
