/*
 * On start, opens a Yes/No dialog with a long multi-line message and logs the answer when it
 * closes.
 */
using UnityEngine;

namespace PRIVEREL
{
	public class SceneDialogTest : MonoBehaviour
	{
		public void Start()
		{
			// The null offset places the dialog at Vector3.zero, and the two sound ids are played
			// for Yes and No.
			StartCoroutine(SimpleDialog.Instance.OpenRoutine("ghost\n\n\n\n\n\n\n\n\n\n\n\n\nghost", DialogPanel.Type.YesNo, DialogPanel.Size.Normal, null, SeId.SE01_Decide, SeId.SE02_Cancel, delegate(bool isOk)
			{
				Debug.Log("CompleteCloseAction : " + isOk);
			}));
		}
	}
}
