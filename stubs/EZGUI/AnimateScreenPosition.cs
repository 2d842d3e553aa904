// Replacement for EZGUI's AnimateScreenPosition: moves the screenPos of the GameObject's
// EZScreenPlacement (a subject without one is left alone).
using UnityEngine;

public class AnimateScreenPosition : EZAnimation
{
	private GameObject subject;
	private EZScreenPlacement placement;
	private Vector3 begin;
	private Vector3 dest;
	private Vector3 start;
	private Vector3 end;

	/// <summary>
	/// FromTo: from begin to dest; To: to dest; By: by dest. Duration, then delay.
	/// </summary>
	public static AnimateScreenPosition Do(GameObject sub, ANIM_MODE mode, Vector3 begin, Vector3 dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel = null, CompletionDelegate del = null)
	{
		AnimateScreenPosition a = new AnimateScreenPosition();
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
		placement = subject.GetComponent<EZScreenPlacement>();
		if (placement == null)
		{
			return;
		}
		if (mode == ANIM_MODE.FromTo)
		{
			placement.screenPos = begin;
		}
		start = placement.screenPos;
		end = mode == ANIM_MODE.By ? start + dest : dest;
	}

	protected override void SetValue(float time)
	{
		if (placement != null)
		{
			placement.screenPos = Interpolate(start, end, time);
		}
	}

	protected override void SetEnd()
	{
		if (placement != null)
		{
			placement.screenPos = end;
		}
	}
}
