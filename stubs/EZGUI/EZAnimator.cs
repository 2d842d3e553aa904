// Replacement for EZGUI's EZAnimator: runs the EZAnimations each frame on unscaled time, so they
// go on while Time.timeScale is 0 (the game pauses them itself). Stopping or ending an animation
// calls its completion delegate; an animation whose subject is destroyed is dropped silently.
using System.Collections.Generic;
using UnityEngine;

public class EZAnimator : MonoBehaviour
{
	private static EZAnimator s_instance;

	private readonly List<EZAnimation> animations = new List<EZAnimation>();

	/// <summary>
	/// The scene's EZAnimator; when there is none, one is created on a new GameObject "EZAnimator".
	/// </summary>
	public static EZAnimator instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = FindObjectOfType(typeof(EZAnimator)) as EZAnimator;
			}
			if (s_instance == null)
			{
				s_instance = new GameObject("EZAnimator").AddComponent<EZAnimator>();
			}
			return s_instance;
		}
	}

	void Update()
	{
		Step(Time.unscaledDeltaTime);
	}

	public void Add(EZAnimation anim)
	{
		animations.Add(anim);
	}

	/// <summary>
	/// Advances every animation; those that end are removed, then their completion delegates run.
	/// Animations added by those delegates begin on the next step.
	/// </summary>
	private void Step(float dt)
	{
		foreach (EZAnimation a in animations.ToArray())
		{
			if (!animations.Contains(a))
			{
				continue;
			}
			if (!a.SubjectAlive)
			{
				animations.Remove(a);
				continue;
			}
			if (a.Step(dt))
			{
				animations.Remove(a);
				a.Complete();
			}
		}
	}

	public void PauseAll()
	{
		foreach (EZAnimation a in animations)
		{
			a.Paused = true;
		}
	}

	public void UnpauseAll()
	{
		foreach (EZAnimation a in animations)
		{
			a.Paused = false;
		}
	}

	/// <summary>
	/// Stops every animation where it is.
	/// </summary>
	public void StopAll()
	{
		StopList(animations.ToArray(), false);
	}

	/// <summary>
	/// Brings every animation to its final value at once.
	/// </summary>
	public void EndAll()
	{
		StopList(animations.ToArray(), true);
	}

	/// <summary>
	/// Stops the animations of this subject where they are. A component also matches the
	/// animations of its GameObject.
	/// </summary>
	public void Stop(object subject)
	{
		StopList(Matching(subject), false);
	}

	private EZAnimation[] Matching(object subject)
	{
		List<EZAnimation> found = new List<EZAnimation>();
		if (subject == null || (subject is Object && (Object)subject == null))
		{
			return found.ToArray();
		}

		Component c = subject as Component;
		GameObject go = c != null ? c.gameObject : null;
		foreach (EZAnimation a in animations)
		{
			object s = a.GetSubject();
			if (ReferenceEquals(s, subject) || (go != null && ReferenceEquals(s, go)))
			{
				found.Add(a);
			}
		}
		return found.ToArray();
	}

	/// <summary>
	/// Removes all the given animations first, then (ending them if asked) runs their completion
	/// delegates.
	/// </summary>
	private void StopList(EZAnimation[] list, bool end)
	{
		foreach (EZAnimation a in list)
		{
			animations.Remove(a);
		}
		foreach (EZAnimation a in list)
		{
			if (!a.SubjectAlive)
			{
				continue;
			}
			if (end)
			{
				a.Finish();
			}
			a.Complete();
		}
	}
}
