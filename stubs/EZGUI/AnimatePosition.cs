// Replacement for EZGUI's AnimatePosition: moves a GameObject's local position.
using UnityEngine;

public class AnimatePosition : EZAnimation
{
	private GameObject subject;
	private Vector3 dest;
	private Vector3 start;
	private Vector3 end;

	/// <summary>
	/// To: to dest; By: by dest. Duration, then delay.
	/// </summary>
	public static AnimatePosition Do(GameObject sub, ANIM_MODE mode, Vector3 dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel = null, CompletionDelegate del = null)
	{
		AnimatePosition a = new AnimatePosition();
		a.subject = sub;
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
		start = subject.transform.localPosition;
		end = mode == ANIM_MODE.By ? start + dest : dest;
	}

	protected override void SetValue(float time)
	{
		subject.transform.localPosition = Interpolate(start, end, time);
	}

	protected override void SetEnd()
	{
		subject.transform.localPosition = end;
	}
}
