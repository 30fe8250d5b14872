/*
 * Applies the stat bonuses of the player's accessories. The equipped or owned accessory list is
 * reloaded and every accessory's master-data rates are summed into one cached AccessoryStatusUp,
 * with bad-status resistances OR-ed into a shared array. The two parameter methods redo that
 * reload and sum on each call. The drain, BP, recast and EXP methods only read the cached totals,
 * so they reflect whichever refresh ran last.
 */
using CalviVio;
using System.Collections.Generic;
using UnityEngine;

//＜＜＜＜＜＜＜＜＜＜＜アクセサリーの効果を反映するスクリプトです＞＞＞＞＞＞＞＞＞＞＞＞＞＞
//＜AccesaryStatus.PlayerAccessoryStatusUp　……アクセサリーのステータスアップを反映　＞
//＜AccesaryStatus.PlayerAccessoryDrainHP    ……被ダメージに対して吸収HPを計算して反映　＞
//＜AccesaryStatus.PlayerAccessoryBadStautsResist  ……状態異常耐性を反映　＞
//＜AccesaryStatus.PlayerAccessorBattlePointRate   ……BP消費軽減率を反映　＞
//＜AccesaryStatus.playeraccessoryReduceRecastTime……戦闘後のクールタイムを軽減（敵は軽減されない）
//＜AccesaryStatus.playeraccessoryEXPUp      ……経験値獲得率を反映　＞
namespace PRIVEREL
{
public class AccesaryStatus : Singleton<AccesaryStatus>{
    /// <summary>
    /// Replaced wholesale on each refresh by the list GameDataEquipment returns.
    /// </summary>
    private List<UserAccessoryData> PlayerAccessoryList = new List<UserAccessoryData>();     //装備中／所持中のアクセサリーリスト

    /// <summary>
    /// Running totals of every accessory rate, rebuilt from zero by allAccessoryStatusSum.
    /// </summary>
    private AccessoryStatusUp playerAccessoryStatusUp = new AccessoryStatusUp();     //プレイヤー装備中アクセサリーのステータス効果

    /// <summary>
    /// One flag per BadStatus index; true means an accessory grants resistance. Only Poison,
    /// SealSkill, Paralysis and Death are ever set, so other indexes stay false.
    /// </summary>
    public bool[] resistance = new bool[(int)BadStatus.Max];
    private void awake()
    {
        // The list must be reloaded before summing, because the sum reads PlayerAccessoryList and
        // depends on the resistance reset done here.
        SetPlayerAccessoryList();
        allAccessoryStatusSum();
    }

    //PlayerAccessoryList＝アクセサリー効果がかかるアクセサリーリストを作る
    //同時に毒等の状態異常への耐性をリセットする
    private void SetPlayerAccessoryList()
    {
        PlayerAccessoryList.Clear();
        // Resistances are cleared here rather than in the sum, so a removed accessory's tolerance
        // does not linger after the next refresh.
        for (int i = 0; i < resistance.Length; i++)
        {
            resistance[i] = false;
        }


        PlayerAccessoryList = GameDataEquipment.GetEquipmentAccessories();  //現在の装備中のアクセサリーを含んだ所持アクセサリーリスト
    }


    public JobParameterData PlayerAccessoryStatusUp(JobParameterData param)
    {


        SetPlayerAccessoryList();
        allAccessoryStatusSum();

        // Each stat is scaled by 100 plus its own rate plus the all-parameter rate, as a
        // percentage. Example: maxHp 200, HP rate 10, all rate 5 gives 200 * 115 / 100 = 230.
        param.maxHp = param.maxHp * (100 + playerAccessoryStatusUp.gainHitpointRate + playerAccessoryStatusUp.gainAllParameterRate) / 100;
        param.maxBp = param.maxBp * (100 + playerAccessoryStatusUp.gainBattlepointRate + playerAccessoryStatusUp.gainAllParameterRate) / 100;
        param.atk = param.atk * (100 + playerAccessoryStatusUp.gainStrengthRate + playerAccessoryStatusUp.gainAllParameterRate) / 100;
        param.def = param.def * (100 + playerAccessoryStatusUp.gainDefenceRate + playerAccessoryStatusUp.gainAllParameterRate) / 100;
        // Speed differs from the rest: only the all-parameter rate scales it, and the agility rate
        // is added as a flat amount. Example: spd 50, all rate 10, agility 3 gives 55 + 3 = 58.
        param.spd = param.spd * (100 + playerAccessoryStatusUp.gainAllParameterRate) / 100 + playerAccessoryStatusUp.gainAgilityRate;


        return param;    //パラメーター効果を含んだJobParameterDataを返す
    }

    public bool PlayerAccessoryBadStautsResist(BadStatus param)
    {
        // Inverted: true means no accessory resists the status, so it can take effect.
        return !resistance[(int)param];
    }

    //自身に与えるダメージに対してアクセサリ効果発揮。
    public void PlayerAccessoryDrainHP(CharacterBase thrower, CharacterBase target, float Damage)
    {
        int drainHp = 0;

        CharacterParameter temp_Param = thrower.Param;

        // Only Damage is cast, so the fraction is dropped before the rate is applied. Example:
        // 57.8 damage at a 20 rate gives 57 * 20 / 100 = 11.
        drainHp = (int)Damage * playerAccessoryStatusUp.drainRate / 100;

        if (drainHp > 0)
        {
            BattleUi.Instance.PopupHealHpPlayer(drainHp);
        }
        temp_Param.hp = temp_Param.hp + drainHp;

        // The healed HP is kept within 0 to maxHp, and the copy is then written back through
        // thrower.Param.
        temp_Param.hp = Mathf.Clamp(temp_Param.hp, 0f, temp_Param.maxHp);

        thrower.Param = temp_Param;
    }


    public int PlayerAccessorBattlePointRate(int BP)
    {
        // Example: 30 BP with a 25 reduction gives 30 * 75 / 100 = 22.
        int useBP = BP * (100 - playerAccessoryStatusUp.reduceBattlepointRate) / 100;

        // A total reduction over 100 would give a negative cost, and a negative reduction would
        // raise it, so the cost is held between 0 and the original BP.
        useBP = Mathf.Clamp(useBP, 0, BP);

        return useBP;
    }

    public float playeraccessoryReduceRecastTime(float RecastTime)
    {
        // Example: a 10-second recast with a rate of 30 becomes 7. There is no clamp, so a summed
        // rate above 100 yields a negative time.
        float afterRecast = RecastTime * (100 - playerAccessoryStatusUp.gainRecastRate) / 100f;

        return afterRecast;
    }

    public int playeraccessoryEXPUp(int EXP)
    {
        // Example: 150 EXP with a 20 rate gives 180.
        int afterEXP = EXP * (100 + playerAccessoryStatusUp.gainExperienceRate) / 100;

        return afterEXP;
    }

    private void allAccessoryStatusSum()
    {
        int i;

        //装備中アクセサリーのステータスアップ効果を集計する

        playerAccessoryStatusUp = new AccessoryStatusUp();    //初期化

        for (i = 0; i < PlayerAccessoryList.Count; i++)
        {
            setStatusUp(playerAccessoryStatusUp, PlayerAccessoryList[i]);
        }


    }

    /// <summary>
    /// Works like PlayerAccessoryStatusUp but without the base 100, so it returns only the bonus
    /// part. Example: maxHp 200 with rates 10 and 5 gives 30; spd 50 with all rate 10 and agility 3
    /// gives 5 + 3 = 8.
    /// </summary>
    public JobParameterData GetAcceStatusUp(JobParameterData param)
    {


        SetPlayerAccessoryList();
        allAccessoryStatusSum();

        param.maxHp = param.maxHp * (playerAccessoryStatusUp.gainHitpointRate + playerAccessoryStatusUp.gainAllParameterRate) / 100;
        param.maxBp = param.maxBp * (playerAccessoryStatusUp.gainBattlepointRate + playerAccessoryStatusUp.gainAllParameterRate) / 100;
        param.atk = param.atk * (playerAccessoryStatusUp.gainStrengthRate + playerAccessoryStatusUp.gainAllParameterRate) / 100;
        param.def = param.def * (playerAccessoryStatusUp.gainDefenceRate + playerAccessoryStatusUp.gainAllParameterRate) / 100;
        param.spd = param.spd * (playerAccessoryStatusUp.gainAllParameterRate) / 100 + playerAccessoryStatusUp.gainAgilityRate;

        return param;    //パラメーター効果を含んだJobParameterDataを返す
    }


    /// <summary>
    /// The totals are written straight into the playerAccessoryStatusUp field, not through status.
    /// Rates add up, so a duplicate accessory counts twice. Each resistance is OR-ed, so any one
    /// accessory granting a tolerance is enough.
    /// </summary>
    void setStatusUp(AccessoryStatusUp status, UserAccessoryData item)
    {
        AccessoryData accessoryMasterData = MasterDataAccessory.Instance.GetAccessoryData(item.id);

        playerAccessoryStatusUp.gainHitpointRate += accessoryMasterData.gainHitpointRate;
        playerAccessoryStatusUp.gainBattlepointRate += accessoryMasterData.gainBattlepointRate;
        playerAccessoryStatusUp.gainStrengthRate += accessoryMasterData.gainStrengthRate;
        playerAccessoryStatusUp.gainDefenceRate += accessoryMasterData.gainDefenceRate;
        playerAccessoryStatusUp.gainAgilityRate += accessoryMasterData.gainAgilityRate;
        playerAccessoryStatusUp.gainLuckRate += accessoryMasterData.gainLuckRate;
        playerAccessoryStatusUp.drainRate += accessoryMasterData.drainRate;
        playerAccessoryStatusUp.reduceBattlepointRate += accessoryMasterData.reduceBattlepointRate;
        playerAccessoryStatusUp.gainRecastRate += accessoryMasterData.gainRecastRate;
        playerAccessoryStatusUp.gainExperienceRate += accessoryMasterData.gainExperienceRate;
        playerAccessoryStatusUp.gainAllParameterRate += accessoryMasterData.gainAllParameterRate;

        resistance[(int)BadStatus.Poison] = resistance[(int)BadStatus.Poison] || (accessoryMasterData.torerance_Poison);
        resistance[(int)BadStatus.SealSkill] = resistance[(int)BadStatus.SealSkill] || (accessoryMasterData.torerance_SealSkill);
        resistance[(int)BadStatus.Paralysis] = resistance[(int)BadStatus.Paralysis] || (accessoryMasterData.torerance_Paralysis);
        resistance[(int)BadStatus.Death] = resistance[(int)BadStatus.Death] || (accessoryMasterData.torerance_Death);


    }
}
}	// namespace PRIVEREL
