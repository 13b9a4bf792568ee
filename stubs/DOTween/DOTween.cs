// Stands in for DOTween (DG.Tweening by Demigiant): the DOTween manager, its enums and the ease formulas.
// Tweens run on the engine's virtual clock: the engine calls HostUpdate once a frame and HostReset between tests.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic, InBack, OutBack, InOutBack }

	public enum LoopType { Restart, Yoyo, Incremental }

	public enum RotateMode { Fast, FastBeyond360 }

	public static class DOTween
	{
		/// <summary>Root tweens and sequences (nested ones belong to their sequence), in creation order.</summary>
		internal static readonly List<Tween> s_Tweens = new List<Tween>();
		internal static Random s_Random = new Random(12345);

		public static Sequence Sequence() => new DG.Tweening.Sequence();

		/// <summary>Engine hook: advances every playing root tween by the scaled delta time.</summary>
		public static void HostUpdate(float deltaTime, float unscaledDeltaTime)
		{
			foreach (Tween t in s_Tweens.ToArray())
			{
				if (!t.active || !t.isPlaying || t.parent != null) continue;
				float to = t.isBackwards ? t.elapsed - deltaTime : t.elapsed + deltaTime;
				if (!t.isBackwards && t.FullDuration <= 0) to = float.PositiveInfinity;
				if (!t.Goto(to, true)) continue;
				if (t.complete && t.autoKill) t.DoKill();
			}
		}

		/// <summary>Engine hook: kills every tween without callbacks.</summary>
		public static void HostReset()
		{
			foreach (Tween t in s_Tweens.ToArray()) t.DoKill();
			s_Tweens.Clear();
			s_Random = new Random(12345);
		}

		internal static float Range(float min, float max) => min + (float)s_Random.NextDouble() * (max - min);

		/// <summary>Eased fraction for a time fraction t in [0, 1].</summary>
		internal static float Evaluate(Ease ease, float t)
		{
			if (t <= 0) return 0;
			if (t >= 1) return 1;
			const float s = 1.70158f, s2 = s * 1.525f;
			switch (ease)
			{
				case Ease.Linear: return t;
				case Ease.InSine: return 1 - (float)Math.Cos(t * Math.PI / 2);
				case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
				case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1);
				case Ease.InQuad: return t * t;
				case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t;
				case Ease.InCubic: return t * t * t;
				case Ease.OutCubic: t -= 1; return t * t * t + 1;
				case Ease.InOutCubic: return t < 0.5f ? 4 * t * t * t : (t - 1) * (2 * t - 2) * (2 * t - 2) + 1;
				case Ease.InBack: return t * t * ((s + 1) * t - s);
				case Ease.OutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
				case Ease.InOutBack:
					t *= 2;
					if (t < 1) return 0.5f * (t * t * ((s2 + 1) * t - s2));
					t -= 2; return 0.5f * (t * t * ((s2 + 1) * t + s2) + 2);
				default: return -t * (t - 2); // OutQuad, DOTween's default ease
			}
		}
	}
}
