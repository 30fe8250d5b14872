/*
 * Plain data holders: GestureInfo describes one pointer's position, movement, press state and
 * timing; ScreenInputData pairs an index and an InputStatus with a 2D position.
 */
using UnityEngine;


namespace UniInput
{
	public class GestureInfo
	{
		public Vector3 ScreenPosition { get; set; }
		public Vector3 DeltaPosition { get; set; }
		public bool IsDown { get; set; }
		public bool IsUp { get; set; }
		public bool IsDrag { get; set; }
		public double DeltaTime { get; set; }
		public Vector3 DragDistance { get; set; }
	}


	public class ScreenInputData
	{
		public int index;
		public InputStatus status;
		public Vector2 position = Vector2.zero;
	}
}
