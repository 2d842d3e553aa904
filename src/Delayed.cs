using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Calls that run later, after a number of seconds (scaled time) or of frames, each under a tag
/// that RemoveAll cancels. It ticks itself through a hidden behaviour it creates on first use.
/// </summary>
public static class Delayed
{
	private class Call
	{
		public Delegate target;
		public Action action;
		public float seconds;
		public int frames;
		public string tag;
	}
	
	/// <summary>
	/// The behaviour whose Update counts the pending calls down.
	/// </summary>
	private class Ticker : MonoBehaviour
	{
		private void Update()
		{
			Tick();
		}
	}
	
	private static List<Call> calls = new List<Call>();
	private static Ticker ticker;
	
	public static void Add(Action action, float seconds, string tag)
	{
		Queue(action, action, seconds, -1, tag);
	}
	
	public static void Add(Action<int> action, int arg, float seconds, string tag)
	{
		Queue(action, () => action(arg), seconds, -1, tag);
	}
	
	/// <summary>
	/// Runs the action after the given number of frames.
	/// </summary>
	public static void Skip(Action action, int frames, string tag)
	{
		Queue(action, action, 0f, frames, tag);
	}
	
	public static void RemoveAll()
	{
		calls.Clear();
	}
	
	public static void RemoveAll(string tag)
	{
		calls.RemoveAll(c => c.tag == tag);
	}
	
	public static void RemoveAll(Action<int> action)
	{
		calls.RemoveAll(c => Equals(c.target, action));
	}
	
	private static void Queue(Delegate target, Action action, float seconds, int frames, string tag)
	{
		if (ticker == null)
		{
			ticker = new GameObject("Delayed").AddComponent<Ticker>();
		}
		
		Call call = new Call();
		call.target = target;
		call.action = action;
		call.seconds = seconds;
		call.frames = frames;
		call.tag = tag;
		calls.Add(call);
	}
	
	private static void Tick()
	{
		List<Call> due = new List<Call>();
		foreach (Call c in calls)
		{
			if (c.frames >= 0 ? --c.frames <= 0 : (c.seconds -= Time.deltaTime) <= 0f)
			{
				due.Add(c);
			}
		}
		
		foreach (Call c in due)
		{
			// A call that ran earlier in this pass may have cancelled this one.
			if (calls.Remove(c))
			{
				c.action();
			}
		}
	}
}
