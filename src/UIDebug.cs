/*
 * Keeps an on-screen list of keyed debug strings, drawn through GameModeMachine's GUI callbacks.
 * DoLog adds or replaces entries and limits how often a key's value can change. ManualGUI draws
 * the entries over a dark full-screen box, with a Show/Hide toggle in the corner.
 */
using UnityEngine;
using System.Collections.Generic;

public class DebugLog
{
	public string debugKey;
	public string debugValue;
	/// <summary>
	/// Holds the Time.time at which the entry was logged, which DoLog compares against interval.
	/// </summary>
	public float debugInterval;

	public DebugLog(string key, string val, float interval)
	{
		debugKey = key;
		debugValue = val;
		debugInterval = interval;
	}
}

public class UIDebug : MonoBehaviour {
	public bool debug;
	public bool show;
	public float interval = 1;

	public void Awake() 
	{
	    texture = new Texture2D( 1, 1 );
	    texture.SetPixel( 1, 1, Color.white );
	    texture.Apply();
	    style.normal.background = texture;
		// Registers ManualGUI for drawing. OnDestroy unregisters it so a destroyed object is no
		// longer called.
		GameModeMachine.AddGUI(ManualGUI);
	}

	public void OnDestroy()
	{
		GameModeMachine.RemoveGUI(ManualGUI);
	}

	private static UIDebug instance;
	/// <summary>
	/// Finds an existing UIDebug in the scene, or creates one on a new GameObject if there is none.
	/// </summary>
	public static UIDebug Instance
	{
    	get
		{
    	    if (!instance)
        	{
            	instance = FindObjectOfType(typeof (UIDebug)) as UIDebug;
            	if (!instance)
            	{
                	instance = new GameObject("UIDebug").AddComponent(typeof (UIDebug)) as UIDebug;
				}
	        }
	        return instance;
	    }
	}

	public List<DebugLog> debugValues = new List<DebugLog>();
	
	private GUIStyle style = new GUIStyle();
	private Vector2 scrollPosition = Vector2.zero;
	private GUILayoutOption[] emptyOptions;
	private Texture2D texture;

	DebugLog FindLog(string key)
	{
		foreach (DebugLog dLog in debugValues)
		{
			if (dLog.debugKey == key)
			{
				return dLog;
			}
		}

		return null;
	}

	void RemoveLog(string key)
	{
		DebugLog dLog = FindLog(key);
		if (dLog.debugKey == key)
		{
			debugValues.Remove(dLog);
		}
	}

	/// <summary>
	/// Logging turns the overlay on. A repeated key is replaced only after more than interval
	/// seconds: with interval 1 and an entry at 2.0, a call at 2.5 is dropped and one at 3.1
	/// replaces it, moving the key to the end of the list.
	/// </summary>
	public void DoLog(string key, string val)
	{
		debug = true;

		DebugLog log = FindLog(key);
		if (log != null)
		{
			if(Time.time - log.debugInterval > interval)
			{
				RemoveLog(key);
				debugValues.Add(new DebugLog(key, val, Time.time));
			}

			return;
		}
		else
		{
			debugValues.Add(new DebugLog(key, val, Time.time));
		}
	}
	
	public  void ManualGUI()
	{
		if (debug)
		{
			if (show)
			{
				if (debugValues.Count > 0)
				{
					GUI.color = Color.black;
					GUI.Box(new Rect(0,0,Camera.mainCamera.pixelWidth, Camera.mainCamera.pixelHeight), string.Empty, style);
					GUI.color = Color.white;

					GUILayout.BeginArea(new Rect(5, 5, Camera.mainCamera.pixelWidth, Camera.mainCamera.pixelHeight));
                    scrollPosition = GUILayout.BeginScrollView(scrollPosition, new GUILayoutOption[0]);
					GUILayout.BeginVertical(new GUILayoutOption[0]);
					GUI.contentColor = Color.red;
					if (debugValues.Count > 0)
					{
						// Walks the list backwards, so the entry added most recently is drawn at
						// the top.
						for (int i = debugValues.Count-1; i >= 0; i--)
						{
							GUILayout.BeginHorizontal(new GUILayoutOption[0]);
							GUILayout.Label(debugValues[i].debugKey, emptyOptions);
							GUILayout.Label(debugValues[i].debugValue, emptyOptions);
							GUILayout.EndHorizontal();
						}
					}
					
					GUILayout.EndVertical();
                    GUILayout.EndScrollView();
					GUILayout.EndArea();
				}
				else
				{
					// With nothing to show, the toggle falls back to Show.
					show = false;
				}
			}

			if (GUI.Button(new Rect(Camera.mainCamera.pixelWidth - 75, Camera.mainCamera.pixelHeight - 35, 75, 35), show ? "Hide" : "Show"))
			{
				show = !show;
			}
		}
	}

	void DebugWindow(int windowID)
	{
	}
}
