using System.Collections;
using UnityEngine;

namespace PRIVEREL
{
	/// <summary>
	/// A scene's root behaviour. SceneChanger runs LoadResourcesRoutine after the scene has loaded,
	/// starts StartScene once the fade is over, and runs UnloadResourcesRoutine before the scene
	/// goes away.
	/// </summary>
	public class SceneBase : MonoBehaviour
	{
		public virtual IEnumerator LoadResourcesRoutine()
		{
			yield break;
		}

		public virtual IEnumerator StartScene()
		{
			yield break;
		}

		public virtual IEnumerator UnloadResourcesRoutine()
		{
			yield break;
		}
	}
}
