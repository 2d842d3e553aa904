// Replacement for EZGUI's PunchScale: the GameObject's local scale swells by the magnitude and
// comes back to where it was.
using System;
using UnityEngine;

public class PunchScale : EZAnimation
{
	private GameObject subject;
	private Vector3 magnitude;
	private Vector3 start;

	/// <summary>
	/// Duration, then delay.
	/// </summary>
	public static PunchScale Do(GameObject sub, Vector3 magnitude, float dur, float delay, CompletionDelegate startDel, CompletionDelegate del)
	{
		PunchScale a = new PunchScale();
		a.subject = sub;
		a.magnitude = magnitude;
		a.Run(ANIM_MODE.By, linear, dur, delay, startDel, del);
		return a;
	}

	public override object GetSubject()
	{
		return subject;
	}

	protected override void Begin()
	{
		start = subject.transform.localScale;
	}

	/// <summary>
	/// Out and back on a half sine: the full magnitude halfway through.
	/// </summary>
	protected override void SetValue(float time)
	{
		float k = duration > 0f ? (float)Math.Sin(Math.PI * time / duration) : 0f;
		subject.transform.localScale = new Vector3(start.x + magnitude.x * k, start.y + magnitude.y * k, start.z + magnitude.z * k);
	}

	protected override void SetEnd()
	{
		subject.transform.localScale = start;
	}
}
