// Replacement for EZGUI's EZAnimation: the base of the animations EZAnimator runs. An animation
// waits its delay, starts (reads its start value, calls the start delegate), changes its subject
// over its duration through an interpolator, and completes (calls the completion delegate).
// Modes: To goes from the current value to the destination, By from the current value by the
// destination, FromTo from the given begin value to the destination.
using System;
using UnityEngine;

public abstract class EZAnimation
{
	public enum ANIM_MODE
	{
		By,
		To,
		FromTo
	}

	public delegate void CompletionDelegate(EZAnimation anim);

	/// <summary>
	/// The value at time (0..duration) of a change from start by delta.
	/// </summary>
	public delegate float Interpolator(float time, float start, float delta, float duration);

	protected ANIM_MODE mode;
	protected Interpolator interpolator;
	protected float duration;
	protected float delay;

	private CompletionDelegate startDelegate;
	private CompletionDelegate completedDelegate;
	private float waited;
	private float elapsed;
	private bool started;

	/// <summary>
	/// A paused animation keeps its place (delay included) until unpaused.
	/// </summary>
	public bool Paused { get; set; }

	public abstract object GetSubject();

	/// <summary>
	/// Reads the start and end values from the subject as the animation starts.
	/// </summary>
	protected abstract void Begin();

	/// <summary>
	/// Sets the subject to its value at this time (0..duration).
	/// </summary>
	protected abstract void SetValue(float time);

	/// <summary>
	/// Sets the subject to its final value.
	/// </summary>
	protected abstract void SetEnd();

	/// <summary>
	/// False once the subject has been destroyed.
	/// </summary>
	public bool SubjectAlive
	{
		get
		{
			object s = GetSubject();
			UnityEngine.Object o = s as UnityEngine.Object;
			return o != null || (s != null && !(s is UnityEngine.Object));
		}
	}

	/// <summary>
	/// Stores the settings and hands the animation to EZAnimator. Without a delay it starts at once.
	/// </summary>
	protected void Run(ANIM_MODE mode, Interpolator interpolator, float duration, float delay, CompletionDelegate startDel, CompletionDelegate del)
	{
		this.mode = mode;
		this.interpolator = interpolator ?? linear;
		this.duration = duration;
		this.delay = delay;
		this.startDelegate = startDel;
		this.completedDelegate = del;

		EZAnimator.instance.Add(this);
		if (delay <= 0f)
		{
			StartNow();
		}
	}

	private void StartNow()
	{
		started = true;
		Begin();
		if (startDelegate != null)
		{
			startDelegate(this);
		}
	}

	/// <summary>
	/// Advances by dt seconds; true when the animation has reached its end.
	/// </summary>
	public bool Step(float dt)
	{
		if (Paused)
		{
			return false;
		}

		if (!started)
		{
			waited += dt;
			if (waited < delay)
			{
				return false;
			}
			dt = waited - delay;
			StartNow();
		}

		elapsed += dt;
		if (elapsed >= duration)
		{
			SetEnd();
			return true;
		}

		SetValue(elapsed);
		return false;
	}

	/// <summary>
	/// Jumps to the final value, starting the animation first if it still waits.
	/// </summary>
	public void Finish()
	{
		if (!started)
		{
			StartNow();
		}
		SetEnd();
	}

	/// <summary>
	/// Calls the completion delegate (EZAnimator does this when the animation ends or is stopped).
	/// </summary>
	public void Complete()
	{
		if (completedDelegate != null)
		{
			completedDelegate(this);
		}
	}

	protected float Interpolate(float from, float to, float time)
	{
		return interpolator(time, from, to - from, duration);
	}

	protected Vector3 Interpolate(Vector3 from, Vector3 to, float time)
	{
		return new Vector3(Interpolate(from.x, to.x, time), Interpolate(from.y, to.y, time), Interpolate(from.z, to.z, time));
	}

	#region Interpolators

	public static float linear(float time, float start, float delta, float duration)
	{
		if (duration <= 0f)
		{
			return start + delta;
		}
		return start + delta * (time / duration);
	}

	/// <summary>
	/// Eases out past the end and settles back on it.
	/// </summary>
	public static float spring(float time, float start, float delta, float duration)
	{
		if (duration <= 0f)
		{
			return start + delta;
		}
		float p = Math.Min(Math.Max(time / duration, 0f), 1f);
		float v = (float)((Math.Sin(p * Math.PI * (0.2 + 2.5 * p * p * p)) * Math.Pow(1.0 - p, 2.2) + p) * (1.0 + 1.2 * (1.0 - p)));
		return start + delta * v;
	}

	/// <summary>
	/// Reaches the end and bounces on it three times, each lower.
	/// </summary>
	public static float bounceOut(float time, float start, float delta, float duration)
	{
		if (duration <= 0f)
		{
			return start + delta;
		}
		float p = Math.Min(Math.Max(time / duration, 0f), 1f);
		if (p < 1f / 2.75f)
		{
			return start + delta * (7.5625f * p * p);
		}
		else if (p < 2f / 2.75f)
		{
			p -= 1.5f / 2.75f;
			return start + delta * (7.5625f * p * p + 0.75f);
		}
		else if (p < 2.5f / 2.75f)
		{
			p -= 2.25f / 2.75f;
			return start + delta * (7.5625f * p * p + 0.9375f);
		}
		p -= 2.625f / 2.75f;
		return start + delta * (7.5625f * p * p + 0.984375f);
	}

	#endregion
}
