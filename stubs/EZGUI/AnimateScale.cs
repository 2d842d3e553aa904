// Replacement for EZGUI's AnimateScale: changes a GameObject's local scale.
using UnityEngine;

public class AnimateScale : AnimateVector3
{
	public static AnimateScale Do(GameObject sub, ANIM_MODE mode, Vector3 begin, Vector3 dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel = null, CompletionDelegate del = null)
	{
		return new AnimateScale().Start<AnimateScale>(sub, mode, begin, dest, interp, dur, delay, startDel, del);
	}

	protected override bool HasValue
	{
		get { return true; }
	}

	protected override Vector3 Value
	{
		get { return subject.transform.localScale; }
		set { subject.transform.localScale = value; }
	}
}
