/*
 * Loads weapon master data from one JSON file holding two sections: weapon records keyed by index,
 * and a flat parameter table with one row per weapon and level. The constructor copies the
 * resource to persistent storage, then reads both sections from the same text. Lookups return
 * weapon records by index and parameter rows by weapon id and level.
 */
using System.Collections.Generic;
using CalviVio;
using UnityEngine;
using AssetBundles;

namespace PRIVEREL
{
	/// <summary>
	/// One row of the parameter table, identified by its weaponId and level pair.
	/// </summary>
	public class WeaponParameterData
	{
		public int weaponId ;
		public int price ;
		public int level ;
		public int attack ;
		public int durability ;
		public int useBp ; // 必要気力
		public int time ; //  使用時間
		public int skillA ; //武器スキルA
		public int skillB ;
		public bool scaledAttack ;
	}

	public class MasterDataWeapon : Singleton<MasterDataWeapon>
	{
		private List<WeaponParameterData> parameterTable = new List<WeaponParameterData>();
		private Dictionary<int, WeaponData> weapons = new Dictionary<int, WeaponData>();

		public MasterDataWeapon()
		{
			LocalFileSystem.FileCopyResourcesToPersistentDataRoutine( "MasterDataWeapon" );
			string jsonText = LocalFileSystem.LoadFromPersistentDataPath( "MasterDataWeapon" , true );
            var data = ExcelJsonLoader.LoadFromJson<List<WeaponData>>(jsonText, "weapons");
            var count = data.Count;
            for (var index = 0; index < count; index++)
            {
                var weapon = data[index];
                // A repeated index makes Dictionary.Add throw during construction.
                weapons.Add(weapon.index, weapon);
            }
            parameterTable = ExcelJsonLoader.LoadFromJson<List<WeaponParameterData>>(jsonText, "parameterTable");
		}

		public List<WeaponData> GetWeaponDataList()
		{
            // Returns a new list, so callers can change it without touching the dictionary.
            var list = new List<WeaponData>(weapons.Values);
            return list;
		}

		public WeaponData GetWeaponData(int index) {
            if (!weapons.ContainsKey(index))
            {
                Debug.LogWarning( "存在しない武器IDが指定されました[" + index + "]" );
                // An unknown index logs a warning and returns the type's default value.
                return default(WeaponData);
            }
            return weapons[index];
		}

		public WeaponParameterData GetWeaponParameterData( int id , int level ) {
            // Linear search. Returns the first row matching both id and level, or null when none
            // does.
            return parameterTable.Find(x => x.weaponId == id && x.level == level);
		}
	}
}
