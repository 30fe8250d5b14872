using UnityEngine;

namespace PRIVEREL
{
    /// <summary>
    /// ユーザーデータクラス
    /// </summary>
    public class UserData
    {
        /// <summary>
        /// セットアップ関数。呼ぶことによって値が最新に上書きされる。
        /// </summary>
        public virtual void Setup(Item item)
        {

        }
    }
}
