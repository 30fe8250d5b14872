/*
 * Asset holding two directory paths, one for xlsx files and one for binary files, both empty by
 * default.
 */
using UnityEngine;
using CalviVio;

namespace PRIVEREL
{
    /// <summary>
    /// アドベンチャーエンジン設定クラス
    /// </summary>
    public class AdventureEngineSettings : ScriptableObject
    {
        public string xlsxFileDirectory		= string.Empty;
        public string binaryFileDirectory	= string.Empty;
    }
}
