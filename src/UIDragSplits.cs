using UnityEngine;

/// <summary>
/// The split times of the drag HUD. A split just shown blocks updates until AllowSplitUpdate.
/// </summary>
public class UIDragSplits : MonoBehaviour
{
	public bool allowSplitUpdate = true;
	public SpriteText best;
	public SpriteText reaction;
	public SpriteText time;
	
	public void AllowSplitUpdate()
	{
		allowSplitUpdate = true;
	}
	
	public void Reset()
	{
		allowSplitUpdate = true;
		best.Text = string.Empty;
		reaction.Text = string.Empty;
		time.Text = string.Empty;
	}
}
