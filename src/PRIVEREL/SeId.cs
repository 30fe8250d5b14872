namespace PRIVEREL
{
	/// <summary>
	/// SE・ID.
	/// </summary>
	public enum SeId
	{
		/// <summary>
		/// None is 0; numbers in names skip, such as SE07, SE19 and SE20, and do not match the enum
		/// values.
		/// </summary>
		None = 0,

		/// 決定.
		SE01_Decide,
		/// キャンセル.
		SE02_Cancel,
		/// 警告音.
		SE03_Beep,
		/// 文章表示.
		SE04_StoryText,
		/// 歯車.
		SE05_AddValue,
		/// 足音.
		SE06_Footstep,

		/// モンスターとの遭遇.
		SE08_Encount,
		/// ボスモンスターとの遭遇.
		SE09_EncountBoss,
		/// ダンジョンクリア.
		SE10_DungeonClear,
		/// バトルレベルアップ.
		SE11_LevelUp,

		/// 投擲.
		SE12_ThrowWeapon,
		/// スキル発動.
		SE13_InvokeSkill,

		/// ウエポンコリジョン.
		SE14_WeaponCollide,
		/// 斬撃ダメージ.
		SE15_DamageKnife,
		/// 刺突ダメージ.
		SE16_DamageSword,
		/// 打撃ダメージ.
		SE17_DamageAxe,
		/// スキルダメージ.
		SE18_SkillDamage,
		/// 回復.
		SE21_Heal,
		
		/// ジョブレベルアップ.
		SE22_LevelUp,
		/// 宝箱オープン.
		SE23_OpenTreasure,
		/// モンスター撃破.
		SE24_DefeatMonster,
		
		/// 毒.
		SE25_Poison,
		/// 封印.
		SE26_SealSkill,
		/// 痺れ.
		SE27_Paralysis,
		
		/// モンスター登場.
		SE28_AppearMonster,

		/// ショップで購入.
		SE29_Purchase,
		/// ショップで売却.
		SE30_Sale,

		/// ペットレベルアップ.
		SE31_PetLevelUp,
		
		/// ブラックスミスショップ.
		SE32_BlackSmith,

		/// 飛翔.
		ESE01_FlapWing,
		/// モンスター咆哮.
		ESE02_MonsterRoaring,
		/// 起動呪文.
		ESE03_BootMagic,
		/// 机崩壊.
		ESE04_TableCrash,
		/// 草風スイッチ.
		ESE05_GrassWind,
		/// 扉入る.
		ESE06_DoorEnter,
		/// 走.
		ESE07_Running,
		/// 鳥.
		ESE08_BirdScreaming,
		/// 草風.
		ESE09_GrassWind,
		/// 剣振.
		ESE10_SwordSwing,
		/// 剣衝.
		ESE11_SwordCollide,
		/// 爆発.
		ESE12_Explosion,
	}
}
