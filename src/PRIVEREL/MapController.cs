/*
 * Turns pointer presses, drags and releases on this object into tap, flick, drag and release
 * events. OnPointerDown resets the one shared MapGestureData and records the start point and time.
 * OnDrag updates the data and may lock a drag direction. OnPointerUp records the end, then raises
 * either a flick or, when the flick test fails, the release event. Positions are in this
 * transform's local space, while distance thresholds are fractions of the screen width.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System;

namespace PRIVEREL
{
	public class MapGestureData
	{
		public Vector3 startPosition = Vector3.zero;
		public Vector3 endPosition = Vector3.zero;

		public float startTime;
		public float endTime;

		public InputDirection dragDirection;

		public Vector3 dragVector = Vector3.zero;
		public Vector3 dragVectorRate = Vector3.zero;
	}

	[System.Serializable]
	public class UnityEventGesture : UnityEvent<MapGestureData>
	{
	}

	[System.Serializable]
	public class UnityEventFlick : UnityEvent<InputDirection>
	{
	}


	public class MapController : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
	{
		/// <summary>
		/// Per-axis limit on the drag vector. While it is zero, OnDrag leaves dragVector at its
		/// press-time zero, so no drag direction is ever picked.
		/// </summary>
		[SerializeField] private float _maxDragDistance;

		/// <summary>
		/// A single instance is reused for every press and listeners receive this same object, so
		/// any values they keep are overwritten by the next press.
		/// </summary>
		MapGestureData _gesture = new MapGestureData();

		[SerializeField]
		UnityEvent             _onTap = new UnityEvent();
		[SerializeField]
		UnityEventFlick        _onFlick = new UnityEventFlick();
		[SerializeField]
		UnityEventGesture      _onDrag = new UnityEventGesture();
		[SerializeField]
		UnityEventGesture      _onPointerUp = new UnityEventGesture();

		//-------------------------------------
		public static InputDirection ReverseDirection(InputDirection direction)
		{
			// None and any value not listed in the switch map to None.
			var result = InputDirection.None;
			switch (direction) {
			case InputDirection.Up :	result = InputDirection.Down;	break;
			case InputDirection.Down:	result = InputDirection.Up;		break;
			case InputDirection.Left:	result = InputDirection.Right;	break;
			case InputDirection.Right:	result = InputDirection.Left;	break;
			}
			return result;
		}

		//--------------------------------------
		public void OnPointerClick (PointerEventData eventData)
		{
			Debug.Log ("OnPointerClick");
			_onTap.Invoke ();
		}

		public void OnPointerDown(PointerEventData eventData)
		{
			// Clearing the direction lets OnDrag pick a direction again for this press; the vectors
			// are cleared so a press without a drag reports none.
			_gesture.dragDirection = InputDirection.None;
			_gesture.dragVector = Vector3.zero;
			_gesture.dragVectorRate = Vector3.zero;

			_gesture.startPosition = GetLocalPosition(eventData.position);
			_gesture.startTime = Time.time;

			Debug.Log("OnPointerDown : " + _gesture.startPosition + " " + _gesture.startTime);
		}

		Vector2 GetLocalPosition (Vector2 screenPosition)
		{
			// Treats the screen point as a world point in this transform's space; the returned
			// Vector3 loses its z when it is converted to Vector2.
			var localPosition = transform.InverseTransformPoint(screenPosition);
			return localPosition;
		}

		public void OnDrag(PointerEventData eventData)
		{
			_gesture.endPosition = GetLocalPosition(eventData.position);

			// Each axis is clamped on its own, e.g. a limit of 100 turns an offset of (250, -40)
			// into (100, -40).
			if (_maxDragDistance != 0) {
				_gesture.dragVector = new Vector3 (
					Mathf.Clamp (_gesture.endPosition.x - _gesture.startPosition.x, -_maxDragDistance, _maxDragDistance),
					Mathf.Clamp (_gesture.endPosition.y - _gesture.startPosition.y, -_maxDragDistance, _maxDragDistance),
					0);
			}

			_gesture.dragVectorRate = new Vector3(
				_gesture.dragVector.x / Screen.width,
				_gesture.dragVector.y / Screen.width,
				0);

			// The direction is chosen once per press: the first drag whose vector reaches a tenth
			// of the screen width fixes it until the next OnPointerDown. Equal x and y go to the
			// horizontal branch.
			if (_gesture.dragDirection == InputDirection.None) {
				var distRate = _gesture.dragVector.magnitude / Screen.width;
				if (0.1f <= distRate) {
					if (Mathf.Abs (_gesture.dragVector.x) < Mathf.Abs(_gesture.dragVector.y)) {
						_gesture.dragDirection = 0 < _gesture.dragVector.y ? InputDirection.Up : InputDirection.Down;
					} else {
						_gesture.dragDirection = 0 < _gesture.dragVector.x ? InputDirection.Right : InputDirection.Left;
					}
				}
			}

			_onDrag.Invoke (_gesture);
		}

		public void OnPointerUp(PointerEventData eventData)
		{
            _gesture.endPosition = GetLocalPosition(eventData.position);
            _gesture.endTime = Time.time;
            Debug.Log("OnPointerUp : " + _gesture.endPosition + " "  + _gesture.endTime);

			// A flick suppresses the release event, so each release raises exactly one of the two.
			var direction = CheckGesture();
			if (direction != InputDirection.None) {
				_onFlick.Invoke (direction);
			} else {
				_onPointerUp.Invoke (_gesture);
			}
		}

		InputDirection CheckGesture ()
		{
			Vector2 vDistance = _gesture.endPosition - _gesture.startPosition;
			float   distance = vDistance.magnitude;
			float   distRate = distance / Screen.width;
			float   elapse = _gesture.endTime - _gesture.startTime;

			Debug.Log ("screen - w:" + Screen.width + ", h:" + Screen.height);
			Debug.Log ("check gesture -> start:" + _gesture.startPosition + ", end:" + _gesture.endPosition + ", elapse:" + elapse);

			const float SwipeDistance = 0.1f;
			const float SwipeElapse = 0.5f;

			// Example: with a screen width of 1000, an offset of (150, -60) in 0.3 s has a length
			// of about 161.6 and a rate of 0.16 ≥ 0.1 within 0.5 s. Since |x| > |y| and x is
			// positive, the result is Right.
			if (SwipeDistance <= distRate && elapse <= SwipeElapse) {
				if (Mathf.Abs (vDistance.x) < Mathf.Abs (vDistance.y)) {
					return 0 < vDistance.y ? InputDirection.Up : InputDirection.Down;
				} else {
					return 0 < vDistance.x ? InputDirection.Right : InputDirection.Left;
				}
			}

			return InputDirection.None;
		}

	}
}
