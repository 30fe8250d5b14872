// Stand-in for the Adfurikun ad SDK (an ad service, not rebuilt): it shows a blank ad. The reward video
// reports StartPlaying, then FinishedPlaying, then AdClose to the registered object's MovieRewardCallback;
// the interstitial opens and is closed.
using System.Collections;
using UnityEngine;

public class AdfurikunMovieRewardUtility : MonoBehaviour
{
	public enum ADF_MovieStatus
	{
		NotPrepared,
		PrepareSuccess,
		StartPlaying,
		FinishedPlaying,
		FailedPlaying,
		AdClose,
	}

	private GameObject _srcObject;

	public void setMovieRewardSrcObject(GameObject srcObject)
	{
		_srcObject = srcObject;
	}

	public void playMovieReward()
	{
		StartCoroutine(PlayRoutine());
	}

	private IEnumerator PlayRoutine()
	{
		foreach (ADF_MovieStatus status in new[] { ADF_MovieStatus.StartPlaying, ADF_MovieStatus.FinishedPlaying, ADF_MovieStatus.AdClose })
		{
			if (_srcObject != null)
			{
				_srcObject.SendMessage("MovieRewardCallback", new ArrayList { status, "blank", "0" }, SendMessageOptions.DontRequireReceiver);
			}
			yield return null;
		}
	}
}

public class AdfurikunAdUtility : MonoBehaviour
{
	private GameObject _srcObject;
	private int _index;

	public bool IsShowing { get; private set; }

	public void showIntersAd(GameObject srcObject, int index)
	{
		_srcObject = srcObject;
		_index = index;
		IsShowing = true;
		Debug.Log("Adfurikun: interstitial ad shown");
	}

	public void cancelIntersAd()
	{
		if (IsShowing)
		{
			IsShowing = false;
			Debug.Log("Adfurikun: interstitial ad closed");
			_srcObject.SendMessage("AdfurikunIntersAdClose", _index, SendMessageOptions.DontRequireReceiver);
		}
	}
}
