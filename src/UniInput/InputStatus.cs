namespace UniInput
{
	/// <summary>
	/// Trigger and Up each last a single frame, and Push covers the frames in between.
	/// </summary>
	public enum InputStatus : int
	{
		None,
		Trigger, //Push開始フレーム
		Push,    //Push中
		Up,      //Push解除フレーム
	}
}
