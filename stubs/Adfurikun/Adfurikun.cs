// Stand-in for the Adfurikun ad SDK (an ad service, not rebuilt): it shows a blank ad. The reward video
// reports StartPlaying, then FinishedPlaying, then AdClose, a frame apart, to the registered object's
// MovieRewardCallback with the status list {status, name, time}; the interstitial opens and is closed
// on the next frame (AdfurikunIntersAdClose). The SDK's objects live for the whole run, one of each.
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

	private static AdfurikunMovieRewardUtility s_Kept;
	private GameObject _srcObject;

	private void Awake()
	{
		s_Kept = AdfurikunAdUtility.Keep(this, s_Kept);
	}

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
		Debug.Log("Adfurikun: reward video (blank) played");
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
	private static AdfurikunAdUtility s_Kept;
	private GameObject _srcObject;
	private int _index;
	private bool _showing;

	private void Awake()
	{
		s_Kept = Keep(this, s_Kept);
	}

	/// <summary>
	/// Keeps the first SDK object of a kind across scene loads; a later copy (a scene loaded again)
	/// is dropped.
	/// </summary>
	internal static T Keep<T>(T created, T kept) where T : MonoBehaviour
	{
		if (kept != null && kept != created)
		{
			DestroyImmediate(created.gameObject);
			return kept;
		}
		DontDestroyOnLoad(created.gameObject);
		return created;
	}

	public void showIntersAd(GameObject srcObject, int index)
	{
		_srcObject = srcObject;
		_index = index;
		_showing = true;
		Debug.Log("Adfurikun: interstitial ad (blank) shown");
		StartCoroutine(CloseRoutine());
	}

	private IEnumerator CloseRoutine()
	{
		yield return null;
		cancelIntersAd();
	}

	public void cancelIntersAd()
	{
		if (_showing)
		{
			_showing = false;
			Debug.Log("Adfurikun: interstitial ad closed");
			if (_srcObject != null)
			{
				_srcObject.SendMessage("AdfurikunIntersAdClose", _index, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
