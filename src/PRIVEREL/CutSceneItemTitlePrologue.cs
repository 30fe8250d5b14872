/*
 * Adds to a cut scene a method that plays the wing-flap sound effect.
 */
namespace PRIVEREL
{
	public class CutSceneItemTitlePrologue : CutSceneItem
	{
		public void PlaySoundBird()
		{
			SoundManager.PlaySe(SeId.ESE01_FlapWing);
		}
	}
}
