// Replacement for EZGUI's animations of one Vector3 of a GameObject (position, scale, screen
// position): the common part of AnimatePosition, AnimateScale and AnimateScreenPosition.
using UnityEngine;

public abstract class AnimateVector3 : EZAnimation
{
	protected GameObject subject;
	private Vector3 begin;
	private Vector3 dest;
	private Vector3 start;
	private Vector3 end;

	/// <summary>
	/// The animated value; a subject without it is left alone.
	/// </summary>
	protected abstract bool HasValue { get; }
	protected abstract Vector3 Value { get; set; }

	/// <summary>
	/// FromTo: from begin to dest; To: to dest; By: by dest. Duration, then delay.
	/// </summary>
	protected T Start<T>(GameObject sub, ANIM_MODE mode, Vector3 begin, Vector3 dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate del) where T : AnimateVector3
	{
		subject = sub;
		this.begin = begin;
		this.dest = dest;
		Run(mode, interp, dur, delay, startDel, del);
		return (T)this;
	}

	public override object GetSubject()
	{
		return subject;
	}

	protected override void Begin()
	{
		if (!HasValue)
		{
			return;
		}
		if (mode == ANIM_MODE.FromTo)
		{
			Value = begin;
		}
		start = Value;
		end = mode == ANIM_MODE.By ? start + dest : dest;
	}

	protected override void SetValue(float time)
	{
		if (HasValue)
		{
			Value = Interpolate(start, end, time);
		}
	}

	protected override void SetEnd()
	{
		if (HasValue)
		{
			Value = end;
		}
	}
}
