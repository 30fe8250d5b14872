/*
 * Keeps a list of PanelBase components found in the scene and shows one of them at a time,
 * matching each by its GameObject name. AwakeSingleton fills the list from FindObjectsOfType, so a
 * panel that is hidden at that moment is never listed and can't be found or shown later. It must
 * run before GetPanel, ChangeRequest or GetPanelComponent. Every lookup compares names exactly and
 * takes the first match in list order.
 */
using UnityEngine;
using System.Collections.Generic;
using CalviVio;

namespace PRIVEREL
{
    /// <summary>
    /// パネル基底クラス
    /// </summary>
    public class PanelBase : MonoBehaviour
    {
        // Use this for initialization
        void Awake()
        {
        }

        public void hoge()
        {
        }
    }

    /// <summary>
    /// 各種アプリ内パネルの管理を行います
    /// </summary>
    public class PanelManager : SingletonMonoBehaviour<PanelManager>
    {
        [SerializeField]
        private List<PanelBase> _panels = new List<PanelBase>();

        /// <summary>
        /// シーン上にあるパネルを登録(アクティブになっているパネルのみを登録)
        /// </summary>
        public void AwakeSingleton()
        {
            Debug.Log(" ---- PanelManager.AwakeSingleton");

            PanelBase[] arr = FindObjectsOfType<PanelBase>();
            // Clearing first means a repeated call replaces the list instead of adding duplicates,
            // and it also drops any entries set in the Inspector.
            _panels.Clear();
            _panels.AddRange(arr);
        }

        /// <summary>
        /// 名前を検索して該当したPanelBaseを返します
        /// </summary>
        /// <returns>The panel.</returns>
        /// <param name="panelName">Panel name.</param>
        public PanelBase GetPanel(string panelName)
        {
            // Find returns the first panel whose GameObject name equals panelName exactly, or null
            // when no panel matches.
            PanelBase panel = _panels.Find((x) =>
            {
                return (x.gameObject.name == panelName);
            });
            return panel;
        }

        /// <summary>
        /// 引数と一致する名前のパネルを表示して、他はすべて非表示にした状態にする
        /// </summary>
        /// <param name="panelName"></param>
        public void ChangeRequest(string panelName)
        {
            PanelBase panel = _panels.Find((x) =>
            {
                return (x.gameObject.name == panelName);
            });

            // An unknown name leaves every panel as it was, instead of hiding all of them.
            if (panel != null)
            {
                // Every panel is hidden, the target included, and then only the target is turned
                // on, so exactly one listed panel stays active.
                _panels.ForEach((x) =>
                {
                    x.gameObject.SetActive(false);
                });
                panel.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// 指定したパネルのコンポーネントを取得する
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="panelName"></param>
        /// <returns></returns>
        public T GetPanelComponent<T>(string panelName)
        {
            // GetPanel returns null for an unknown name, so panelName must name a listed panel.
            PanelBase panel = GetPanel(panelName);
            T com = panel.GetComponentInChildren<T>();
            return com;
        }
    }
}
