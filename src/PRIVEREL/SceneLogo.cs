/*
 * Shows the Evvitec logo for three seconds with tapping off, then the developer logo, where a tap
 * or the end of _displayTime moves to the title scene.
 */
using UnityEngine;
using System.Collections;
using CalviVio;
using PelteLor;

namespace PRIVEREL
{
	public class SceneLogo : SceneBase
	{
		private bool _changed;

		[SerializeField]
		private float _displayTime;

		public IEnumerator Start()
		{
			SingletonMonoBehaviour<LogoMainPanel>.Instance.onTapScreen = null;
			SingletonMonoBehaviour<LogoMainPanel>.Instance.SetLogo(LogoMainPanel.LogoType.Evvitec);
			SingletonMonoBehaviour<Prime31Manager>.Instance.RegisterLocalNotification();
			yield return new WaitForSeconds(3f);
			SingletonMonoBehaviour<LogoMainPanel>.Instance.SetLogo(LogoMainPanel.LogoType.Developer);
			SingletonMonoBehaviour<LogoMainPanel>.Instance.onTapScreen = OnTapScreen;
			yield return new WaitForSeconds(_displayTime);
			ChangeScene();
		}

		private void OnTapScreen()
		{
			ChangeScene();
		}

		private void ChangeScene()
		{
			Debug.Log("Logo Change Scene... changed : " + _changed);
			// Tap and timer can both call this; the flag lets only the first one request the scene
			// change.
			if( !_changed )
			{
				_changed = true;
				SingletonMonoBehaviour<SceneChanger>.Instance.ChangeRequest(SceneId.Title,FadeId.White,false);
			}
		}
	}
}
