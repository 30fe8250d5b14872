/*
 * Serializable record of one accessory's index, opened flag and guid, kept in the
 * GameData.accessories list.
 */
using System;

namespace PRIVEREL
{
    /// <summary>
    /// アクササリー所持クラス
    /// </summary>
    [Serializable]
    public class AccessoryStatus
    {
        public int index;
        public bool opened;
        public string guid = string.Empty;

        /// <summary>
        /// Built with no arguments, guid stays empty rather than null.
        /// </summary>
        public AccessoryStatus() {}

        public AccessoryStatus(int index, bool opened, string guid)
        {
            this.index = index;
            this.opened = opened;
            this.guid = guid;
        }
    }
}
