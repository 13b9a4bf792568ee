// Stands in for DOTween (DG.Tweening by Demigiant): the Tween, Tweener and Sequence classes.
// A tween's state is its elapsed time over all loops (0 .. duration * loops) plus a complete flag
// (needed for zero-length tweens, whose start and end share time 0).
using System;
using System.Collections.Generic;
using System.Linq;

namespace DG.Tweening
{
	public abstract class Tween
	{
		internal object target;
		internal float duration;
		internal int loops = 1;
		internal LoopType loopType = LoopType.Restart;
		internal Ease ease = Ease.OutQuad;
		internal bool active = true, isPlaying = true, isBackwards, autoKill = true, startupDone, playedOnce, complete;
		/// <summary>Set while Complete() moves the tween to its end: a Sequence's inserted callbacks do not fire then.</summary>
		internal bool completing;
		internal float elapsed;
		internal Sequence parent;
		internal TweenCallback onComplete, onPlay, onPause, onRewind;

		internal Tween() { DOTween.s_Tweens.Add(this); }

		internal float FullDuration => loops < 0 ? float.PositiveInfinity : duration * loops;
		internal bool AtStart => elapsed <= 0 && !complete;

		/// <summary>Captures the start values (DOTween does it when the tween first starts).</summary>
		internal abstract void Startup();
		/// <summary>Applies the new state (elapsed, complete) coming from the previous one.</summary>
		internal abstract void Apply(float prevElapsed, bool prevComplete, bool forward);

		/// <summary>Moves to the elapsed time 'to' (infinity = the end) and fires the callbacks. False if it got killed.</summary>
		internal bool Goto(float to, bool update)
		{
			if (!active) return false;
			if (target is UnityEngine.Object o && o == null) { DoKill(); return false; }
			if (!startupDone) { startupDone = true; Startup(); }
			if (update && !playedOnce) { playedOnce = true; if (!Fire(onPlay)) return false; }
			float prev = elapsed, full = FullDuration;
			bool wasComplete = complete, wasAtStart = AtStart, wasPlaying = isPlaying;
			if (!(to > 0)) to = 0;
			complete = loops >= 0 && (to > full || (to == full && full > 0));
			elapsed = complete ? full : to;
			if (isPlaying) isPlaying = isBackwards ? !AtStart : !complete;
			Apply(prev, wasComplete, elapsed > prev || (complete && !wasComplete));
			if (!active) return false;
			if (AtStart && !wasAtStart && !Fire(onRewind)) return false;
			if (complete && !wasComplete && !Fire(onComplete)) return false;
			if (wasPlaying && !isPlaying && (!complete || !autoKill) && !Fire(onPause)) return false;
			return true;
		}

		/// <summary>Runs a callback as DOTween's safe mode does (an exception is logged, not thrown). False if the tween got killed.</summary>
		internal bool Fire(TweenCallback callback)
		{
			if (callback != null)
			{
				try { callback(); }
				catch (Exception e) { UnityEngine.Debug.LogWarning("DOTween: an error inside a tween callback was taken care of > " + e); }
			}
			return active;
		}

		/// <summary>Loop index and position inside that loop; the end of a loop stays in that loop.</summary>
		internal void Split(float e, bool done, out int loop, out float pos)
		{
			if (done) { loop = Math.Max(loops - 1, 0); pos = duration; return; }
			if (duration <= 0) { loop = 0; pos = 0; return; }
			loop = (int)Math.Floor(e / duration);
			pos = e - loop * duration;
			if (loop > 0 && pos <= 0) { loop--; pos = duration; }
		}

		internal virtual void DoKill()
		{
			active = isPlaying = false;
			DOTween.s_Tweens.Remove(this);
		}

		internal void DoComplete()
		{
			if (!active || parent != null || loops < 0 || complete) return;
			completing = true;
			bool alive = Goto(float.PositiveInfinity, false);
			completing = false;
			if (!alive) return;
			isPlaying = false;
			if (autoKill) DoKill();
		}

		internal void DoPlay()
		{
			if (!active || parent != null || isPlaying) return;
			if (isBackwards ? AtStart : complete) return;
			isPlaying = true;
			if (playedOnce) Fire(onPlay);
		}

		internal void DoPause()
		{
			if (!active || parent != null || !isPlaying) return;
			isPlaying = false;
			Fire(onPause);
		}

		internal void DoRewind()
		{
			if (!active || parent != null) return;
			bool wasPlaying = isPlaying;
			isPlaying = false;
			if ((!AtStart || !startupDone) && Goto(0, false) && wasPlaying) Fire(onPause);
		}

		internal void DoRestart()
		{
			if (!active || parent != null) return;
			bool wasPaused = !isPlaying;
			isBackwards = false;
			DoRewind();
			if (!active) return;
			isPlaying = true;
			if (wasPaused && playedOnce) Fire(onPlay);
		}

		internal void DoPlayForward()
		{
			if (!active || parent != null) return;
			if (complete) { isBackwards = false; isPlaying = false; return; }
			isBackwards = false;
			DoPlay();
		}

		internal void DoPlayBackwards()
		{
			if (!active || parent != null) return;
			// Already at the start: nothing to play, and OnRewind does not fire.
			if (AtStart) { isBackwards = true; isPlaying = false; return; }
			isBackwards = true;
			DoPlay();
		}
	}

	/// <summary>A tween of one value: Startup captures the start, the setter gets the eased fraction and the
	/// number of completed loops to add (LoopType.Incremental).</summary>
	public class Tweener : Tween
	{
		readonly Action m_Startup;
		readonly Action<float, int> m_Setter;

		internal Tweener(object target, float duration, Action startup, Action<float, int> setter)
		{
			this.target = target;
			this.duration = Math.Max(duration, 0);
			m_Startup = startup;
			m_Setter = setter;
		}

		internal override void Startup() => m_Startup();

		internal override void Apply(float prevElapsed, bool prevComplete, bool forward)
		{
			Split(elapsed, complete, out int loop, out float pos);
			float t = duration > 0 ? pos / duration : (complete ? 1 : 0);
			if (loopType == LoopType.Yoyo && loop % 2 == 1) t = 1 - t;
			m_Setter(DOTween.Evaluate(ease, t), loopType == LoopType.Incremental ? loop : 0);
		}
	}

	public sealed class Sequence : Tween
	{
		struct Item { public float at; public Tween tween; public TweenCallback callback; }

		List<Item> m_Items = new List<Item>();

		internal Sequence() { ease = Ease.Linear; }

		internal Sequence Add(float at, Tween t, TweenCallback callback, float length)
		{
			if (startupDone)
			{
				UnityEngine.Debug.LogWarning("DOTween: this Sequence has already started and is locked: it can't take new tweens, intervals or callbacks");
				return this;
			}
			if (t != null)
			{
				if (!t.active || t.parent != null || t == this)
				{
					UnityEngine.Debug.LogWarning("DOTween: a killed or already nested tween can't be added to a Sequence");
					return this;
				}
				t.parent = this;
				t.autoKill = false;
				t.isPlaying = false;
				if (t.loops < 0) t.loops = 1;
				DOTween.s_Tweens.Remove(t);
				length = t.FullDuration;
			}
			if (t != null || callback != null) m_Items.Add(new Item { at = at, tween = t, callback = callback });
			if (at + length > duration) duration = at + length;
			return this;
		}

		internal override void Startup() => m_Items = m_Items.OrderBy(i => i.at).ToList(); // stable

		internal override void DoKill()
		{
			base.DoKill();
			foreach (Item i in m_Items) if (i.tween != null && i.tween.active) i.tween.DoKill();
		}

		internal override void Apply(float prevElapsed, bool prevComplete, bool forward)
		{
			Split(prevElapsed, prevComplete, out int k0, out float p0);
			Split(elapsed, complete, out int k1, out float p1);
			bool yoyo = loopType == LoopType.Yoyo;
			if (forward)
			{
				if (k1 - k0 > 1000) { k0 = k1 - 1; p0 = 0; }
				for (int k = k0; k <= k1 && active; k++)
				{
					if (k > k0 && !yoyo) Leg(k, duration, 0, false); // a new loop starts from the beginning
					Leg(k, k == k0 ? p0 : 0, k == k1 ? p1 : duration, true);
				}
			}
			else
			{
				if (k0 - k1 > 1000) { k1 = k0 - 1; p1 = 0; }
				for (int k = k0; k >= k1 && active; k--)
				{
					if (k < k0 && !yoyo) Leg(k, 0, duration, true, false);
					Leg(k, k == k0 ? p0 : duration, k == k1 ? p1 : 0, false);
				}
			}
		}

		bool Completing
		{
			get
			{
				for (Tween t = this; t != null; t = t.parent) if (t.completing) return true;
				return false;
			}
		}

		/// <summary>Plays one loop's stretch; odd Yoyo loops run mirrored. Callbacks fire only when the playhead moves forward.</summary>
		void Leg(int loop, float from, float to, bool fwd, bool callbacks = true)
		{
			if (loopType == LoopType.Yoyo && loop % 2 == 1) { from = duration - from; to = duration - to; fwd = !fwd; }
			if (duration > 0 && ease != Ease.Linear)
			{
				from = duration * DOTween.Evaluate(ease, from / duration);
				to = duration * DOTween.Evaluate(ease, to / duration);
			}
			if (fwd)
			{
				for (int i = 0; i < m_Items.Count && active; i++)
				{
					Item it = m_Items[i];
					if (it.at > to) break;
					if (it.callback != null)
					{
						if (callbacks && !Completing && (it.at > from || from <= 0)) Fire(it.callback);
						continue;
					}
					Tween t = it.tween;
					if (!t.active) continue;
					float rel = to - it.at;
					if (rel >= t.FullDuration) { if (!t.complete) t.Goto(float.PositiveInfinity, false); }
					else t.Goto(rel, false);
				}
			}
			else
			{
				for (int i = m_Items.Count - 1; i >= 0 && active; i--)
				{
					Tween t = m_Items[i].tween;
					if (t == null || !t.active || !t.startupDone) continue;
					float rel = to - m_Items[i].at;
					if (rel <= 0) { if (!t.AtStart) t.Goto(0, false); }
					else if (rel >= t.FullDuration) { if (!t.complete) t.Goto(float.PositiveInfinity, false); }
					else t.Goto(rel, false);
				}
			}
		}
	}
}
