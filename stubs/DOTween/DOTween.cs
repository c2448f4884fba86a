// Stand-in for DOTween (DG.Tweening), which can't be had here: linear tweens of scale, position and
// alpha, run each frame by an object kept across loads.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public class Tween
	{
		internal Object target;
		internal float duration;
		internal System.Func<System.Action<float>> begin;
		internal bool unscaled;
		float delay, elapsed;
		System.Action<float> apply;
		TweenCallback onComplete;

		/// <summary>
		/// True runs the tween on unscaled time, so it plays while time is stopped.
		/// </summary>
		public Tween SetUpdate(bool isIndependentUpdate)
		{
			unscaled = isIndependentUpdate;
			return this;
		}

		public Tween SetDelay(float delay)
		{
			this.delay = delay;
			return this;
		}

		public Tween OnComplete(TweenCallback action)
		{
			onComplete = action;
			return this;
		}

		// The start value is read when the delay is over; true once the tween is done or its
		// target is gone.
		internal bool Step(float dt)
		{
			if (!target) return true;
			elapsed += dt;
			if (elapsed < delay) return false;
			if (apply == null) apply = begin();
			float t = duration > 0 ? System.Math.Min(1, (elapsed - delay) / duration) : 1;
			apply(t);
			if (t < 1) return false;
			if (onComplete != null) onComplete();
			return true;
		}
	}

	public class DOTweenRunner : MonoBehaviour
	{
		static DOTweenRunner runner;
		static readonly List<Tween> tweens = new List<Tween>();

		internal static Tween Add(Object target, float duration, System.Func<System.Action<float>> begin)
		{
			if (!runner)
			{
				var go = new GameObject("[DOTween]");
				DontDestroyOnLoad(go);
				runner = go.AddComponent<DOTweenRunner>();
			}
			var tween = new Tween { target = target, duration = duration, begin = begin };
			tweens.Add(tween);
			return tween;
		}

		void Update()
		{
			foreach (Tween tween in tweens.ToArray())
				if (tween.Step(tween.unscaled ? Time.unscaledDeltaTime : Time.deltaTime)) tweens.Remove(tween);
		}
	}

	public static class ShortcutExtensions
	{
		public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return DOTweenRunner.Add(target, duration, () =>
			{
				Vector3 from = target.localScale;
				return t => target.localScale = Vector3.Lerp(from, endValue, t);
			});
		}

		public static Tween DOMove(this Transform target, Vector3 endValue, float duration)
		{
			return DOTweenRunner.Add(target, duration, () =>
			{
				Vector3 from = target.position;
				return t => target.position = Vector3.Lerp(from, endValue, t);
			});
		}

		public static Tween DOFade(this Image target, float endValue, float duration)
		{
			return DOTweenRunner.Add(target, duration, () =>
			{
				float from = target.color.a;
				return t => target.color = new Color(target.color.r, target.color.g, target.color.b, from + (endValue - from) * t);
			});
		}
	}
}
