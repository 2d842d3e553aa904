using UnityEngine;

/// <summary>
/// A drag race on a level: opens the drag HUD, slides its lights in and prestages them.
/// </summary>
public class GameModeDrag : GameModeEvent
{
	public GameModeDrag(int level, bool championship) : base(level, championship)
	{
	}
	
	public override void Open(GameModeMachine m)
	{
		Generator.UI.CreateImmediate("ui_drag", "GameModeDrag", "ui_drag", null, Vector3.zero, Quaternion.identity);
		UIDrag.Instance.Reset();
		UIDrag.Instance.dragLights.Show(0f, 0.5f);
		UIDrag.Instance.dragLights.PreStage(1f);
		base.Open(m);
	}
}
