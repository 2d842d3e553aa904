/*
 * Root of the drag-race HUD: it owns the lights, the splits panel and the split-time text, and
 * keeps a static instance for other code. DisplaySplit pops a split time onto the screen and
 * pauses the splits panel's updates for 1.5 seconds.
 */
using UnityEngine;

public class UIDrag : Menu
{
	#region Components

    public UIVS versus;
    public UIDragLights dragLights;
    public UIDragSplits dragSplits;
    public UVTimerText split;

    public Menu splitMenu;
    public Menu gadgetMenu;

	#endregion Components 

	#region Inits

	protected static UIDrag instance;
	
	public static UIDrag Instance
	{
    	get
		{
    	    if (!instance)
        	{
            	instance = FindObjectOfType(typeof (UIDrag)) as UIDrag;
	        }
	        return instance;
	    }
	}

	public override void OnUpdateLanguage()
	{
		Language.Update(GetText("ui_drag/ui_drag_splits/label_best"), "BEST");
		Language.Update(GetText("ui_drag/ui_drag_splits/label_reaction"), "REACT");
		Language.Update(GetText("ui_drag/ui_drag_splits/label_time"), "TIME");
		Language.Update(GetText("ui_drag/ui_drag_lights/react_bad"), "BAD TIMING!");
		Language.Update(GetText("ui_drag/ui_drag_lights/react_good"), "GREAT!!");
	}

	public void DisplaySplit(string split_text)
	{
		this.split.Hide(false);
		EZAnimator.instance.Stop(this.split);
		AnimateScale.Do(
			split.gameObject, 
			EZAnimation.ANIM_MODE.FromTo,
			Vector3.zero, 
			Vector3.one, 
			EZAnimation.spring, 
			0.5f,
			0f
		);

		this.split.Text = split_text;
		dragSplits.allowSplitUpdate = false;
		// The call is tagged UIDrag so that Awake can cancel it with RemoveAll.
		Delayed.Add(dragSplits.AllowSplitUpdate, 1.5f, "UIDrag");
	}

	public void Reset()
	{
		dragLights.Reset();
		dragSplits.Reset();

		split.Text = string.Empty;
	}

	/// <summary>
	/// Clears any split animation and pending UIDrag calls before registering this object as the
	/// instance. OnDestroy clears the instance again.
	/// </summary>
	private void Awake()
	{
		EZAnimator.instance.Stop(split);
		Delayed.RemoveAll("UIDrag");

        base.Awake();
        instance = this;
    }
	
	public override void OnDestroy()
	{
        instance = null;
        base.OnDestroy();
    }

	#endregion
}
