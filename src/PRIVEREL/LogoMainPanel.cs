/*
 * Shows one of two logo views at a time and forwards screen taps to whatever handler the scene has
 * set, so the scene controls when tapping does anything.
 */
using UnityEngine;
using CalviVio;

namespace PRIVEREL
{
	public class LogoMainPanel : SingletonMonoBehaviour<LogoMainPanel>
	{
		[SerializeField]
		private GameObject _evvitecView = null;
		[SerializeField]
		private GameObject _developerView = null;

		private System.Action _onTapScreen = () => {};
		public System.Action onTapScreen
		{
			set { _onTapScreen = value; }
		}

		public void OnTapScreen()
		{
			// The setter accepts null, which SceneLogo uses to turn tapping off, so the handler is
			// checked before it is called.
			if( _onTapScreen != null )
				_onTapScreen();
		}

		public enum LogoType
		{
			Evvitec,
			Developer,
		}
		public void SetLogo( LogoType logoType )
		{
			switch(logoType)
			{
				case LogoType.Evvitec :
					_evvitecView.SetActive(true);
					_developerView.SetActive(false);
				break;
				case LogoType.Developer :
					_evvitecView.SetActive(false);
					_developerView.SetActive(true);
				break;
			}
		}
	}
}
