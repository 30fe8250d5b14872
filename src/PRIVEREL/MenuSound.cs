/*
 * Links two 0-to-10 sliders to SoundManager's BGM and SE volumes, which use a 0-to-1 scale: Load
 * copies volumes into the sliders, Update copies slider values back every frame, and the step
 * buttons move a volume by one notch.
 */
using UnityEngine;
using UnityEngine.UI;
using CalviVio;
using PelteLor;

namespace PRIVEREL {
public class MenuSound : SingletonMonoBehaviour<MenuSound> {

	[SerializeField]
	private Slider  BgmSlider;

	[SerializeField]
	private Slider  SeSlider;

	private int SoundMax = 10;
	private int SoundMin = 00;


	private int _Define_add = 1;
	private int _Define_min = -1;
	/// <summary>
	/// These strings must match the case labels in OnTapCommonsetting; any other value does
	/// nothing.
	/// </summary>
	private string _BGM = "BGM";
	private string _SE = "SE";

	public void Start(){
	}

	public void Load(){
		BgmSlider.value = SoundManager.GetVolumeBgm () * 10;
		SeSlider.value = SoundManager.GetVolumeSe () * 10;
		Debug.Log ("");
	}

	// Update is called once per frame
	void Update () {

		if(BgmSlider != null){
			SoundManager.SetVolumeBgm (BgmSlider.value / 10f);
		}
		if (SeSlider != null){
			SoundManager.SetVolumeSe(SeSlider.value / 10f);		
		}
	}

	public void BGMVoladd()
	{
		OnTapCommonsetting (_Define_add,_BGM);
	}
	
	public void BGMVolmin()
	{
		OnTapCommonsetting (_Define_min,_BGM);
	}
	
	public void VoiceVoladd()
	{
		SoundManager.PlaySe(SeId.SE01_Decide);
		OnTapCommonsetting (_Define_add,_SE);
	}
	
	public void VoiceVolmin()
	{
		SoundManager.PlaySe(SeId.SE01_Decide);
		OnTapCommonsetting (_Define_min,_SE);
	}
	
	public void voiceChange()
	{
		Debug.Log ("SE変更");
		SoundManager.PlaySe(SeId.SE01_Decide);
	}
	/// <summary>
	/// Reads the current volume rather than the slider, steps it and clamps to 0..10: a BGM volume
	/// of 0.7 plus one becomes 8 and is stored as 0.8, while 10 plus one stays 10.
	/// </summary>
	public void OnTapCommonsetting (int diff, string vol)
	{
		switch (vol)
		{
			case "BGM":
			{
				BgmSlider.value  = SoundManager.GetVolumeBgm () * 10;
				BgmSlider.value += diff;
				BgmSlider.value = Mathf.Clamp(BgmSlider.value, SoundMin, SoundMax);
				SoundManager.SetVolumeBgm(BgmSlider.value / 10);
			}
			break;
			
			case "SE":
			{
				SeSlider.value  = SoundManager.GetVolumeSe () * 10;
				SeSlider.value += diff;
				SeSlider.value = Mathf.Clamp(SeSlider.value, SoundMin, SoundMax);
				SoundManager.SetVolumeSe(SeSlider.value / 10);
				break;
			}
			
			default:
				break;
			}
		}
	}
}
