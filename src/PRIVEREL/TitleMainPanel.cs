/*
 * Title screen panel. It shows the build date text only in debug builds, and passes screen and
 * contact-button taps to callbacks that SceneTitle assigns while loading. Each callback is an
 * empty action until then.
 */
using UnityEngine;

namespace PRIVEREL
{
    public class TitleMainPanel : CalviVio.SingletonMonoBehaviour<TitleMainPanel>
    {
        [SerializeField]
        private UnityEngine.UI.Text     _buildDateText;

        private System.Action _onTapScreen = () => { };
        public System.Action onTapScreen
        {
            set { _onTapScreen = value; }
        }

        private System.Action _onTapContactButton = () => { };
        public System.Action onTapContactButton
        {
            set { _onTapContactButton = value; }
        }

        public void AwakeSingleton()
        {
            // デバッグビルドの場合のみビルド情報を表示する
            if (Debug.isDebugBuild)
            {
                _buildDateText.gameObject.SetActive(true);
                _buildDateText.text = CalviVio.BuildDateGenerator.GetBuildDateText();
            }
            else
            {
                _buildDateText.gameObject.SetActive(false);
            }
        }

        public void OnTapScreen()
        {
            _onTapScreen();
        }

        public void OnTapContactButton()
        {
            _onTapContactButton();
        }
    }
}
