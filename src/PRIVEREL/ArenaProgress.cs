using System;
namespace PRIVEREL
{
    [Serializable]
    /// <summary>
    /// 闘技場クラス
    /// </summary>
    public class ArenaProgress
    {
        //ID  0:例UQΣ・ε・）
        public int arenaId;
        //進行度
        public int progress;

        //ステージ解禁
        public bool Release;
    }
}
