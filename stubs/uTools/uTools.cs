// Stand-in for the uTools tween library: the tweens the game starts, moving their values over time.
using System;
using UnityEngine;

namespace uTools
{
	public enum EaseType
	{
		linear,
		easeInOutCubic,
	}

	public static class EaseManager
	{
		public static float EasingFromType(float start, float end, float t, EaseType type)
		{
			t = Mathf.Clamp01(t);
			if (type == EaseType.easeInOutCubic)
			{
				t = t < 0.5f ? 4f * t * t * t : 1f - Mathf.Pow(-2f * t + 2f, 3f) / 2f;
			}
			return start + (end - start) * t;
		}
	}

	/// <summary>
	/// Runs from 0 to 1 over duration after delay, and applies the eased factor each frame.
	/// </summary>
	public abstract class uTweener : MonoBehaviour
	{
		public enum Style
		{
			Once,
			Loop,
			PingPong,
		}

		public Style style = Style.Once;
		public EaseType method = EaseType.linear;
		public float duration = 1f;
		public float delay;

		private float _waited;
		private float _progress;
		private int _direction = 1;

		protected void Restart(float duration, float delay)
		{
			this.duration = duration;
			this.delay = delay;
			_waited = 0f;
			_progress = 0f;
			_direction = 1;
			enabled = true;
			Apply(0f);
		}

		public void PlayForward()
		{
			_direction = 1;
			enabled = true;
		}

		public void PlayReverse()
		{
			_direction = -1;
			enabled = true;
		}

		private void Update()
		{
			if (_waited < delay)
			{
				_waited += Time.deltaTime;
				return;
			}
			_progress += _direction * (duration <= 0f ? 1f : Time.deltaTime / duration);
			if (style == Style.Loop)
			{
				_progress = (_progress % 1f + 1f) % 1f;
			}
			else if (style == Style.PingPong && (_progress > 1f || _progress < 0f))
			{
				_progress = _progress > 1f ? 2f - _progress : -_progress;
				_direction = -_direction;
			}
			else if (style == Style.Once && (_progress >= 1f || _progress <= 0f))
			{
				_progress = Mathf.Clamp01(_progress);
				enabled = false;
			}
			Apply(EaseManager.EasingFromType(0f, 1f, _progress, method));
		}

		protected abstract void Apply(float factor);
	}

	public class uTweenTransformPosition : uTweener
	{
		public Vector3 from;
		public Vector3 to;

		public static uTweenTransformPosition Begin(GameObject go, Vector3 from, Vector3 to, float duration, float delay)
		{
			uTweenTransformPosition tween = go.GetComponent<uTweenTransformPosition>() ?? go.AddComponent<uTweenTransformPosition>();
			tween.from = from;
			tween.to = to;
			tween.Restart(duration, delay);
			return tween;
		}

		protected override void Apply(float factor)
		{
			transform.localPosition = from + (to - from) * factor;
		}
	}

	public class uTweenCanvasGroupAlpha : uTweener
	{
		public float from;
		public float to;

		public static uTweenCanvasGroupAlpha Begin(GameObject go, float from, float to, float duration, float delay)
		{
			uTweenCanvasGroupAlpha tween = go.GetComponent<uTweenCanvasGroupAlpha>() ?? go.AddComponent<uTweenCanvasGroupAlpha>();
			tween.from = from;
			tween.to = to;
			tween.Restart(duration, delay);
			return tween;
		}

		protected override void Apply(float factor)
		{
			CanvasGroup group = GetComponent<CanvasGroup>() ?? gameObject.AddComponent<CanvasGroup>();
			group.alpha = from + (to - from) * factor;
		}
	}
}
