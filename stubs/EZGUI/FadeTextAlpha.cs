// Replacement for EZGUI's FadeTextAlpha: changes the alpha of a SpriteText's colour (only the
// alpha of the given colours is used).
using UnityEngine;

public class FadeTextAlpha : EZAnimation
{
	private SpriteText subject;
	private float begin;
	private float dest;
	private float start;
	private float end;

	/// <summary>
	/// FromTo: from begin's alpha to dest's; To: to dest's alpha; By: by dest's alpha. Duration,
	/// then delay.
	/// </summary>
	public static FadeTextAlpha Do(SpriteText text, ANIM_MODE mode, Color begin, Color dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel = null, CompletionDelegate del = null)
	{
		FadeTextAlpha a = new FadeTextAlpha();
		a.subject = text;
		a.begin = begin.a;
		a.dest = dest.a;
		a.Run(mode, interp, dur, delay, startDel, del);
		return a;
	}

	public static FadeTextAlpha Do(SpriteText text, ANIM_MODE mode, Color dest, Interpolator interp, float dur, float delay)
	{
		return Do(text, mode, dest, dest, interp, dur, delay, null, null);
	}

	public override object GetSubject()
	{
		return subject;
	}

	protected override void Begin()
	{
		if (mode == ANIM_MODE.FromTo)
		{
			SetAlpha(begin);
		}
		start = subject.color.a;
		end = mode == ANIM_MODE.By ? start + dest : dest;
	}

	protected override void SetValue(float time)
	{
		SetAlpha(Interpolate(start, end, time));
	}

	protected override void SetEnd()
	{
		SetAlpha(end);
	}

	private void SetAlpha(float alpha)
	{
		Color c = subject.color;
		subject.SetColor(new Color(c.r, c.g, c.b, alpha));
	}
}
