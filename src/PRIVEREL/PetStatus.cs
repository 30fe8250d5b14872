/*
 * Stores a pet's unlock flag and a level that starts at 1 and only changes through clamped
 * increases.
 */
namespace PRIVEREL
{
	public class PetStatus
	{
		// 定数
		const int STATUS_MIN = 1;
		const int STATUS_MAX = 999;

		// インスタンスフィールド
		public PetId petId;
		public bool unlocked;
		public int level = 1;
			
		// コンストラクタ
		public PetStatus(){
		}
			
		// 値の増加
		public void IncreaseLevel( int value ){
			// Level 998 plus 5 clamps to 999; a negative value lowers the level, but never below
			// 1.
			level = UnityEngine.Mathf.Clamp( level + value, STATUS_MIN, STATUS_MAX );
		}
	}
}
