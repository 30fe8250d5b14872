/*
 * On start, logs, waits one second of scaled time, then changes to the adventure scene for the
 * serialized script file name, passing SceneId.Home.
 */
using System.Collections;
using UnityEngine;
using CalviVio;
using System.Collections.Generic;

namespace PRIVEREL
{
    //本家のSceneAdventureとは異なり、UEPON式でうまくいくのか不明なのでSampleです。

    /// <summary>
    /// アドベンチャーシーン
    /// </summary>
    public class AdventureSampleScene : MonoBehaviour
    {
        [SerializeField]
        string _scriptFilename = string.Empty;

        public IEnumerator Start()
        {		
            Debug.Log ("SceneAdventure.StartScene");
            yield return new WaitForSeconds(1f);

            //アドベンチャーシーンへ遷移
			SceneAdventure.ChangeAdventureScene(_scriptFilename,SceneId.Home);
        }
    }
}
