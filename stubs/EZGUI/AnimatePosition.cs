// Replacement for EZGUI's AnimatePosition: moves a GameObject's local position.
using UnityEngine;

public class AnimatePosition : AnimateVector3
{
	/// <summary>
	/// To: to dest; By: by dest. Duration, then delay.
	/// </summary>
	public static AnimatePosition Do(GameObject sub, ANIM_MODE mode, Vector3 dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel = null, CompletionDelegate del = null)
	{
		return new AnimatePosition().Start<AnimatePosition>(sub, mode, Vector3.zero, dest, interp, dur, delay, startDel, del);
	}

	protected override bool HasValue
	{
		get { return true; }
	}

	protected override Vector3 Value
	{
		get { return subject.transform.localPosition; }
		set { subject.transform.localPosition = value; }
	}
}
