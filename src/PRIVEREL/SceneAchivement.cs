/*
 * Achievement scene controller: during resource loading it fills the list and starts the home
 * music, and its top-menu button returns to Home with a black fade.
 */
using CalviVio;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PRIVEREL
{
    public class SceneAchivement : SceneBase
    {
        [SerializeField]
        AchivementEmployList achivementList;

        void start()
        {

        }

        public override IEnumerator LoadResourcesRoutine()
        {

            //リストの初期化

            //ListDataからリストに
            achivementList.initAchivementData();

            SoundManager.PlayBgm(BgmId.Home);



            yield return null;
        }

        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        public void OnTapButtonTopMenu()
        {
            SceneChanger.Instance.ChangeRequest(SceneId.Home, FadeId.Black, true, true, true);
        }

    }
}
