using UnityEngine;
using CalviVio;

namespace PRIVEREL
{
	/// <summary>
	/// The current job's character on the character screen.
	/// </summary>
	public class CharacterView : SingletonMonoBehaviour<CharacterView>
	{
		[SerializeField]
		CaracterJob _character = null;

		public void startCharacterview()
		{
			_character.InitSpineGraphic(ResidentResourceManager.Instance.GetJobSkeletonDataAsset((int)GameDataJob.GetCurrentJob()));
		}

		/// <summary>
		/// After a job change: the new job's skeleton, started again from standby.
		/// </summary>
		public void UpdateUI()
		{
			_character.UpdateSpineGraphic(ResidentResourceManager.Instance.GetJobSkeletonDataAsset((int)GameDataJob.GetCurrentJob()));
		}
	}
}
