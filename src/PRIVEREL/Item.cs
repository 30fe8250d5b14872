/*
 * Value type for one owned item: a guid, an item type stored as an int, a master id, the time it
 * was obtained and a list of int parameters. Parameters are read and written by 1-based position.
 * All four index constants are 1, so level and use count both map to paramaters[0].
 */
using System;
using System.Linq;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// ユーザーが所有しているアイテムのクラス。
/// アイテムの種類と装備品のパラメータを保持している。
/// </summary>
namespace PRIVEREL
{
    /// <summary>
    /// Copies of this struct share only the paramaters list; changing guid or id on a copy leaves
    /// the entry in a list unchanged.
    /// </summary>
    public struct Item
    {
        /// <summary>
        /// 武器レベルのパラメータインデックス
        /// </summary>
        public static readonly int ItemParamaterIndexWeaponLevel = 1;

        /// <summary>
        /// 防具レベルのパラメータインデックス
        /// </summary>
        public static readonly int ItemParamaterIndexArmorLevel = 1;

        /// <summary>
        /// 消費アイテム回数のパラメータインデックス
        /// </summary>
        public static readonly int ItemParamaterIndexConsumeNum = 1;

        /// <summary>
        /// ペットレベルのパラメータインデックス
        /// </summary>
        public static readonly int ItemParamaterIndexPetLevel = 1;

        /// <summary>
        /// 個体ID
        /// </summary>
        public string guid;

        /// <summary>
        /// アイテムの種類(ItemType列挙参照)
        /// </summary>
        public int itemType;

        /// <summary>
        /// アイテムのID
        /// </summary>
        public int id;

        /// <summary>
        ///  入手日
        /// </summary>
        public DateTime getTime;

        public List<int> paramaters;

        /// <summary>
        /// アイテムのパラメータをセット
        /// </summary>
        public void SetParameter(int index, int value)
        {
            // Index 1 maps to slot 0, and index 0 or below also maps to 0. A null list or an index
            // past the end is ignored, so nothing is appended.
            int i = Mathf.Clamp(index - 1, 0, int.MaxValue);

            if (paramaters != null && i < paramaters.Count)
            {
                paramaters[i] = value;
            }
        }

        /// <summary>
        /// アイテムのパラメータを取得
        /// </summary>
        public int GetParameter(int index)
        {
            int i = Mathf.Clamp(index - 1, 0, int.MaxValue);

            if (paramaters != null && i < paramaters.Count)
            {
                return paramaters[i];
            }

            // A missing value reads as 0.
            return 0;
        }

        /// <summary>
        /// アイテムの種類を返す
        /// </summary>
        public ItemType GetItemType()
        {
            // The cast is unchecked, so an unknown int gives an unnamed ItemType value.
            return (ItemType)itemType;
        }
    }
}
