// Replacement for EZGUI's AnimateScreenPosition: moves the screenPos of the GameObject's
// EZScreenPlacement (a subject without one is left alone).
using UnityEngine;

public class AnimateScreenPosition : AnimateVector3
{
	public static AnimateScreenPosition Do(GameObject sub, ANIM_MODE mode, Vector3 begin, Vector3 dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel = null, CompletionDelegate del = null)
	{
		return new AnimateScreenPosition().Start<AnimateScreenPosition>(sub, mode, begin, dest, interp, dur, delay, startDel, del);
	}

	protected override bool HasValue
	{
		get { return subject.GetComponent<EZScreenPlacement>() != null; }
	}

	protected override Vector3 Value
	{
		get { return subject.GetComponent<EZScreenPlacement>().screenPos; }
		set { subject.GetComponent<EZScreenPlacement>().screenPos = value; }
	}
}
