// Stands in for DOTween (DG.Tweening by Demigiant): TweenSettingsExtensions (sequence building, settings, callbacks)
// and TweenExtensions (control of one tween).
namespace DG.Tweening
{
	public static class TweenSettingsExtensions
	{
		public static Sequence Append(this Sequence s, Tween t) => s == null || t == null ? s : s.Add(s.duration, t, null, 0);
		public static Sequence Insert(this Sequence s, float atPosition, Tween t) => s == null || t == null ? s : s.Add(atPosition, t, null, 0);
		public static Sequence AppendInterval(this Sequence s, float interval) => s?.Add(s.duration, null, null, interval);
		public static Sequence AppendCallback(this Sequence s, TweenCallback callback) => s?.Add(s.duration, null, callback, 0);
		public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback) => s?.Add(atPosition, null, callback, 0);

		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			if (t != null && t.active) t.ease = ease == Ease.Unset ? Ease.OutQuad : ease;
			return t;
		}

		public static T SetLoops<T>(this T t, int loops) where T : Tween => t.SetLoops(loops, t == null ? LoopType.Restart : t.loopType);

		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
		{
			// Like DOTween, a tween that has started or is nested is locked.
			if (t == null || !t.active || t.startupDone || t.parent != null) return t;
			t.loops = loops < -1 ? -1 : loops == 0 ? 1 : loops;
			t.loopType = loopType;
			return t;
		}

		public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween
		{
			if (t != null && t.active) t.autoKill = autoKillOnCompletion;
			return t;
		}

		public static T SetTarget<T>(this T t, object target) where T : Tween { if (t != null && t.active) t.target = target; return t; }

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { if (t != null && t.active) t.onComplete = action; return t; }
		public static T OnPlay<T>(this T t, TweenCallback action) where T : Tween { if (t != null && t.active) t.onPlay = action; return t; }
		public static T OnPause<T>(this T t, TweenCallback action) where T : Tween { if (t != null && t.active) t.onPause = action; return t; }
		public static T OnRewind<T>(this T t, TweenCallback action) where T : Tween { if (t != null && t.active) t.onRewind = action; return t; }
	}

	public static class TweenExtensions
	{
		public static T Play<T>(this T t) where T : Tween { t?.DoPlay(); return t; }
		public static T Pause<T>(this T t) where T : Tween { t?.DoPause(); return t; }
		public static void PlayForward(this Tween t) => t?.DoPlayForward();
		public static void PlayBackwards(this Tween t) => t?.DoPlayBackwards();
		/// <summary>
		/// Both arguments are ignored here. DOTween uses them to include or skip the tween's delay
		/// and to change it, but this stub has no delay at all.
		/// </summary>
		public static void Restart(this Tween t, bool includeDelay = true, float changeDelayTo = -1) => t?.DoRestart();
		/// <summary>
		/// includeDelay is ignored here, unlike in DOTween, where it decides whether the delay is
		/// rewound too.
		/// </summary>
		public static void Rewind(this Tween t, bool includeDelay = true) => t?.DoRewind();
		public static void Complete(this Tween t) => t?.DoComplete();

		public static void Kill(this Tween t, bool complete = false)
		{
			if (t == null || !t.active || t.parent != null) return; // nested tweens are controlled by their sequence
			if (complete) { t.DoComplete(); if (!t.active) return; }
			t.DoKill();
		}
	}
}
