/*
 * MonoBehaviour that, on Start, runs DungeonMap.Instance.LoadRoutine as a coroutine. It passes the
 * area, dungeon, difficulty, job and map ids set in the Inspector. Awake and OnGUI do nothing.
 */
using UnityEngine;
using CalviVio;

namespace PRIVEREL
{
    /// <summary>
    /// ダンジョンテスト用のサンプルクラス。
    /// Debug用のボタンを押すことでダンジョンのモデルを更新することが可能で背景用のダンジョンの
    /// 確認が容易になる。
    /// </summary>
    public class DungeonGeneratorSampleScene : MonoBehaviour
    {
        [SerializeField]
        Job _jobId;

        [SerializeField]
        int _areaId = 1;

        [SerializeField]
        int _dungeonId = 1;

        [SerializeField]
        int _dungeonmapId = 1;

        [SerializeField]
        Difficulty _difficulty = Difficulty.Normal;

        void Awake()
        {
        }

        void Start()
        {
            // The argument order differs from the field order: the job goes fourth and the map id
            // last.
            StartCoroutine(DungeonMap.Instance.LoadRoutine(_areaId, _dungeonId, _difficulty, _jobId, _dungeonmapId));
        }

        void OnGUI()
        {
        }
    }
}
