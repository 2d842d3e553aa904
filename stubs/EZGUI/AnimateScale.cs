// Replacement for EZGUI's AnimateScale: changes a GameObject's local scale.
using UnityEngine;

public class AnimateScale : EZAnimation
{
	private GameObject subject;
	private Vector3 begin;
	private Vector3 dest;
	private Vector3 start;
	private Vector3 end;

	/// <summary>
	/// FromTo: from begin to dest; To: to dest; By: by dest. Duration, then delay.
	/// </summary>
	public static AnimateScale Do(GameObject sub, ANIM_MODE mode, Vector3 begin, Vector3 dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel = null, CompletionDelegate del = null)
	{
		AnimateScale a = new AnimateScale();
		a.subject = sub;
		a.begin = begin;
		a.dest = dest;
		a.Run(mode, interp, dur, delay, startDel, del);
		return a;
	}

	public override object GetSubject()
	{
		return subject;
	}

	protected override void Begin()
	{
		if (mode == ANIM_MODE.FromTo)
		{
			subject.transform.localScale = begin;
		}
		start = subject.transform.localScale;
		end = mode == ANIM_MODE.By ? start + dest : dest;
	}

	protected override void SetValue(float time)
	{
		subject.transform.localScale = Interpolate(start, end, time);
	}

	protected override void SetEnd()
	{
		subject.transform.localScale = end;
	}
}
