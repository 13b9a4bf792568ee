// Stands in for DOTween (DG.Tweening by Demigiant): the shortcut extensions on Transform, RectTransform,
// Graphic (Image, Text) and Text that src calls, and the controls by target (DOKill, DOPause, ...).
// The target of a shortcut is the object it is called on; start values are taken when the tween starts.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		// ---- Transform ----
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
			=> V3(target, () => target.position, v => target.position = v, endValue, duration);
		/// <summary>
		/// The snapping argument is ignored by every shortcut in this stub, whereas DOTween with
		/// snapping true rounds the tweened values to integers.
		/// </summary>
		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
			=> V3(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
			=> V3(target, () => target.localPosition, v => target.localPosition = v, Same(endValue), duration, 0);
		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
			=> V3(target, () => target.localPosition, v => target.localPosition = v, Same(endValue), duration, 1);
		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
			=> V3(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration, -1, mode == RotateMode.Fast);
		public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
			=> V3(target, () => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration, -1, mode == RotateMode.Fast);
		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
			=> V3(target, () => target.localScale, v => target.localScale = v, endValue, duration);
		public static Tweener DOScaleX(this Transform target, float endValue, float duration)
			=> V3(target, () => target.localScale, v => target.localScale = v, Same(endValue), duration, 0);

		/// <summary>Moves to endValue in a straight line while making numJumps hops of jumpPower in Y (a Sequence, as in DOTween).</summary>
		public static Sequence DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
		{
			if (numJumps < 1) numJumps = 1;
			Vector3 from = default;
			Tweener hop = new Tweener(target, duration, () => from = target.localPosition, (f, k) =>
			{
				if (f >= 1) { target.localPosition = endValue; return; }
				float s = f * numJumps % 1f;
				Vector3 v = from + (endValue - from) * f;
				v.y += jumpPower * 4 * s * (1 - s);
				target.localPosition = v;
			}) { ease = Ease.Linear };
			Sequence seq = DOTween.Sequence().Append(hop);
			seq.target = target;
			seq.ease = Ease.OutQuad;
			return seq;
		}

		public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
			=> Offsets(target, () => target.localPosition, v => target.localPosition = v, duration, ShakePoints(duration, strength, vibrato, randomness, fadeOut));

		public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
		{
			int n = Math.Max((int)(vibrato * duration), 2);
			Vector3[] points = new Vector3[n];
			elasticity = Mathf.Clamp01(elasticity);
			for (int i = 0; i < n - 1; i++)
				points[i] = punch * ((1 - (float)i / n) * (i % 2 == 0 ? 1 : -elasticity));
			return Offsets(target, () => target.localEulerAngles, v => target.localEulerAngles = v, duration, points);
		}

		// ---- RectTransform ----
		public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
			=> V3(target, () => AnchorPos(target), v => target.anchoredPosition = new Vector2(v.x, v.y), new Vector3(endValue.x, endValue.y, 0), duration, 3);
		public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
			=> V3(target, () => AnchorPos(target), v => target.anchoredPosition = new Vector2(v.x, v.y), Same(endValue), duration, 0);
		public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
			=> V3(target, () => AnchorPos(target), v => target.anchoredPosition = new Vector2(v.x, v.y), Same(endValue), duration, 1);
		public static Tweener DOAnchorPos3D(this RectTransform target, Vector3 endValue, float duration, bool snapping = false)
			=> V3(target, () => target.anchoredPosition3D, v => target.anchoredPosition3D = v, endValue, duration);
		public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
			=> V3(target, () => new Vector3(target.sizeDelta.x, target.sizeDelta.y, 0), v => target.sizeDelta = new Vector2(v.x, v.y), new Vector3(endValue.x, endValue.y, 0), duration, 3);

		public static Tweener DOShakeAnchorPos(this RectTransform target, float duration, float strength = 100, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
			=> Offsets(target, () => AnchorPos(target), v => target.anchoredPosition = new Vector2(v.x, v.y), duration,
				ShakePoints(duration, new Vector3(strength, strength, 0), vibrato, randomness, fadeOut));

		// ---- Graphic (Image, Text) and Text ----
		public static Tweener DOFade(this Graphic target, float endValue, float duration)
		{
			float from = 0;
			return new Tweener(target, duration, () => from = target.color.a, (f, k) =>
			{
				Color c = target.color;
				c.a = f == 1 && k == 0 ? endValue : from + (endValue - from) * (f + k);
				target.color = c;
			});
		}

		public static Tweener DOColor(this Graphic target, Color endValue, float duration)
		{
			Color from = default;
			return new Tweener(target, duration, () => from = target.color, (f, k) =>
			{
				float g = f + k;
				target.color = f == 1 && k == 0 ? endValue : new Color(from.r + (endValue.r - from.r) * g, from.g + (endValue.g - from.g) * g,
					from.b + (endValue.b - from.b) * g, from.a + (endValue.a - from.a) * g);
			});
		}

		/// <summary>Types endValue over the text it starts from, one character after another.</summary>
		public static Tweener DOText(this Text target, string endValue, float duration, bool richTextEnabled = true)
		{
			// This stub ignores richTextEnabled and types rich-text tags in endValue character by
			// character, whereas DOTween with richTextEnabled true keeps the tags whole while the
			// text animates.
			string end = endValue ?? "", from = "";
			return new Tweener(target, duration, () => from = target.text ?? "", (f, k) =>
			{
				int len = Math.Max(0, Math.Min(end.Length, (int)Math.Round(end.Length * f)));
				int keep = from.Length - len;
				if (from.Length > end.Length) keep = from.Length - (int)(from.Length * ((float)len / Math.Max(end.Length, 1)));
				string rest = len < end.Length && len < from.Length ? from.Substring(len, Math.Max(0, Math.Min(keep, from.Length - len))) : "";
				target.text = end.Substring(0, len) + rest;
			});
		}

		// ---- Control by target: every root tween whose target is this object ----
		public static int DOKill(this Component target, bool complete = false) => ForTarget(target, t => t.Kill(complete));
		public static int DOPause(this Component target) => ForTarget(target, t => t.Pause());
		public static int DOComplete(this Component target) => ForTarget(target, t => t.Complete());
		public static int DOPlayForward(this Component target) => ForTarget(target, t => t.PlayForward());
		public static int DORestart(this Component target, bool includeDelay = true) => ForTarget(target, t => t.Restart(includeDelay));

		static int ForTarget(object target, Action<Tween> action)
		{
			int n = 0;
			foreach (Tween t in DOTween.s_Tweens.ToArray())
				if (t.active && t.parent == null && ReferenceEquals(t.target, target)) { action(t); n++; }
			return n;
		}

		// ---- helpers ----
		static Vector3 Same(float v) => new Vector3(v, v, v);
		static Vector3 AnchorPos(RectTransform t) => new Vector3(t.anchoredPosition.x, t.anchoredPosition.y, 0);
		static float Axis(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;
		static Vector3 WithAxis(Vector3 v, int axis, float value)
		{
			if (axis == 0) v.x = value; else if (axis == 1) v.y = value; else v.z = value;
			return v;
		}

		/// <summary>A Vector3 tween. axis 0/1/2 tweens that axis alone (the others stay live), 3 tweens x and y only,
		/// -1 all three. shortRotation turns the shortest way on each axis (RotateMode.Fast) and ends on the end value given.</summary>
		static Tweener V3(object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration, int axis = -1, bool shortRotation = false)
		{
			Vector3 from = default, to = default, exact = default;
			return new Tweener(target, duration, () =>
			{
				from = get();
				to = exact = axis == 3 ? new Vector3(end.x, end.y, from.z) : axis >= 0 ? WithAxis(from, axis, Axis(end, axis)) : end;
				if (shortRotation) to = new Vector3(Shortest(from.x, to.x), Shortest(from.y, to.y), Shortest(from.z, to.z));
			}, (f, k) =>
			{
				Vector3 v = f == 1 && k == 0 ? exact : from + (to - from) * (f + k);
				if (axis >= 0 && axis <= 2) v = WithAxis(get(), axis, Axis(v, axis));
				set(v);
			});
		}

		static float Shortest(float from, float to)
		{
			float d = (to - from) % 360;
			if (Math.Abs(to - from) <= 180) return to;
			if (d > 180) d -= 360; else if (d < -180) d += 360;
			return from + d;
		}

		/// <summary>A tween through offsets from the start value, spread evenly over the duration (each step eased
		/// OutQuad, as DOTween eases each step); the last offset is zero, so it ends exactly where it began.</summary>
		static Tweener Offsets(object target, Func<Vector3> get, Action<Vector3> set, float duration, Vector3[] points)
		{
			Vector3 from = default;
			return new Tweener(target, duration, () => from = get(), (f, k) =>
			{
				if (f >= 1 || f <= 0) { set(from); return; }
				float x = f * points.Length;
				int i = Math.Min((int)x, points.Length - 1);
				Vector3 a = i == 0 ? Vector3.zero : points[i - 1];
				set(from + a + (points[i] - a) * DOTween.Evaluate(Ease.OutQuad, x - i));
			}) { ease = Ease.Linear };
		}

		static Vector3[] ShakePoints(float duration, Vector3 strength, int vibrato, float randomness, bool fadeOut)
		{
			int n = Math.Max((int)(vibrato * duration), 2);
			Vector3[] points = new Vector3[n];
			float angle = DOTween.Range(0, 360);
			for (int i = 0; i < n - 1; i++)
			{
				if (i > 0) angle = angle - 180 + DOTween.Range(-randomness, randomness);
				float decay = fadeOut ? 1 - (float)i / n : 1;
				float rad = angle * Mathf.Deg2Rad;
				points[i] = new Vector3(strength.x * Mathf.Cos(rad), strength.y * Mathf.Sin(rad), 0) * decay;
			}
			return points;
		}
	}
}
