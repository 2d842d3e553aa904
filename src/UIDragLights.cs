/*
 * Runs the drag-race start lights for two lanes. PreStage lights both sides, and Staged moves one
 * side on. Once both sides show the same light, Update steps them through Ready, Set and Go on a
 * timer. Stage is where a light changes: it records the times, lights that side's button and
 * notifies the registered listener. Description texts pop up, fade and hide themselves through
 * chained animation callbacks.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIDragLights : Menu 
{
	public enum Lights
	{
		PreStage,
		Staged,
		Ready,
		Set,
		Go,
		Disqualified,
		None
	}

	/// <summary>
	/// Indexes the descriptions array. It has an extra BhpGained entry that Lights lacks, so from
	/// Ready onward the two enums have different values.
	/// </summary>
	public enum LightDescriptions
	{
		PreStage,
		Staged,
		BhpGained,
		Ready,
		Set,
		Go,
		Disqualified,
		None
	}

	public enum Side
	{
		Left,
		Right
	}
	
	public delegate void OnLightChanged(Side side, Lights lightStage);

	public class StageInfo
	{
		public float startedStaging;
		public float lastStageEntered;

		/// <summary>
		/// The per-side arrays are indexed by Side. Both sides start at None, so Update advances
		/// nothing until staging begins.
		/// </summary>
		public Lights[] stage = new Lights[2];
		public float[] stageEntered = new float[2];
		public float[] stageTime = new float[2];
		public int[] earntBhp = new int[2];

		public StageInfo()
		{
			this.stage[(int)Side.Left] = Lights.None;
			this.stage[(int)Side.Right] = Lights.None;
		}
	}

	#region Components

	[SerializeField]
	UIButton[] leftLights;
	
	[SerializeField]
	UIButton[] rightLights;

	[SerializeField]
	SpriteText[] descriptions;

	#endregion
	
	#region Inits
	
	public UIDrag dragInstance;
	private Vector3 originalPosition;
	/// <summary>
	/// Holds leftLights and then rightLights so it can be indexed by Side; each array inside is
	/// indexed by Lights.
	/// </summary>
	private List<UIButton[]> sides;
	public StageInfo stageInfo = new StageInfo();
	private OnLightChanged onLightChanged;

	public override void OnUpdateLanguage()
	{
	}
	
	void Start()
	{
		base.Start();
		// The starting screen position is the base that Show and Hide animate from.
		originalPosition = GetComponent<EZScreenPlacement>().screenPos;

		this.sides = new List<UIButton[]>();
		this.sides.Add(leftLights);
		this.sides.Add(rightLights);

		foreach (UIButton btn in leftLights) btn.Hide(true);
		foreach (UIButton btn in rightLights) btn.Hide(true);
	}

	#endregion

	/// <summary>
	/// Slides the light panel 110 units right relative to its start position; Hide moves it from
	/// there back to the start.
	/// </summary>
	public void Show(float delay, float duration)
	{
		AnimateScreenPosition.Do(
			dragInstance.dragLights.gameObject, 
			EZAnimation.ANIM_MODE.By,
			originalPosition, 
			new Vector3(110, 0, 1), 
			EZAnimation.linear, 
			delay,
			duration
		);
	}
	
	public void Hide(float delay, float duration)
	{
		AnimateScreenPosition.Do(
			dragInstance.dragLights.gameObject, 
			EZAnimation.ANIM_MODE.By,
			originalPosition + new Vector3(110, 0, 1), 
			new Vector3(-110, 0, -1), 
			EZAnimation.linear, 
			delay,
			duration
		);
	}

	public void PreStage(float delay)
	{
		// Reset cancels this pending call with CancelInvoke.
		Invoke("PreStageDelayed", delay);
	}

	void PreStageDelayed()
	{
		this.Stage(Side.Left, Lights.PreStage);
		this.Stage(Side.Right, Lights.PreStage);

		this.ShowDescription(LightDescriptions.PreStage);

		stageInfo.startedStaging = GameModeMachine.time;
	}

	/// <summary>
	/// Each shown text runs a chain: PunchScale, then FadeDescription fades it to transparent, then
	/// HideDescription restores full alpha and hides it for its next use.
	/// </summary>
	void ShowDescription(LightDescriptions description)
	{
		this.descriptions[(int)description].Hide(false);

		PunchScale.Do(
			descriptions[(int)description].gameObject, 
			new Vector3(0.1f, 0.1f, 0.1f), 
			1f, 
			0.1f, 
			null, 
			FadeDescription
		);
	}

	void FadeDescription(EZAnimation animation)
	{
		FadeTextAlpha.Do(
			((GameObject)animation.GetSubject()).GetComponent<SpriteText>(), 
			EZAnimation.ANIM_MODE.To, 
			new Color(255, 255, 255, 1),
			new Color(255, 255, 255, 0),
			EZAnimation.linear,
			0.6f,
			0.1f,
			null,
			HideDescription
		);
	}

	void HideDescription(EZAnimation animation)
	{
		FadeTextAlpha.Do(
			(SpriteText)animation.GetSubject(),
			EZAnimation.ANIM_MODE.To,
			new Color(255, 255, 255, 1),
			EZAnimation.linear,
			0,
			1
		);

		((SpriteText)animation.GetSubject()).Hide(true);
	}

	/// <summary>
	/// Puts out every light and description and forgets the race's staging.
	/// </summary>
	public void Reset()
	{
		CancelInvoke("PreStageDelayed");
		stageInfo = new StageInfo();
		foreach (UIButton btn in leftLights) btn.Hide(true);
		foreach (UIButton btn in rightLights) btn.Hide(true);
		foreach (SpriteText text in descriptions) text.Hide(true);
	}
	
	/// <summary>
	/// Replaces any earlier listener, so only one delegate is notified.
	/// </summary>
	public void AddLightChangedDelegate(OnLightChanged del)
	{
		this.onLightChanged = null;
		this.onLightChanged += del;
	}
	
	public void Update()
	{
		// Either side's step sets lastStageEntered, so each wait starts from the later side. For
		// example, left staged at 3.0 and right at 4.2 give Ready at 5.7, Set at 6.7 and Go at
		// 7.7.
		if (stageInfo.stage[(int)Side.Left] == stageInfo.stage[(int)Side.Right] && // light stages need to be the same
			stageInfo.stage[(int)Side.Left] != Lights.Disqualified && 
			stageInfo.stage[(int)Side.Right] != Lights.Disqualified)
		{
			if (stageInfo.stage[(int)Side.Left] == Lights.Staged &&
				GameModeMachine.time - stageInfo.lastStageEntered >= 1.5f)
			{
				this.Stage(Side.Left, Lights.Ready);
				this.Stage(Side.Right, Lights.Ready);

				this.ShowDescription(LightDescriptions.Ready);
			}
			else if (stageInfo.stage[(int)Side.Left] == Lights.Ready &&
				GameModeMachine.time - stageInfo.lastStageEntered >= 1)
			{
				this.Stage(Side.Left, Lights.Set);
				this.Stage(Side.Right, Lights.Set);

				this.ShowDescription(LightDescriptions.Set);
			}
			else if (stageInfo.stage[(int)Side.Left] == Lights.Set &&
				GameModeMachine.time - stageInfo.lastStageEntered >= 1)
			{
				this.Stage(Side.Left, Lights.Go);
				this.Stage(Side.Right, Lights.Go);

				this.ShowDescription(LightDescriptions.Go);
			}
		}
	}

	/// <summary>
	/// A side moves on only from PreStage. For the right side, the staging time in seconds times
	/// 1000 becomes the bhp bonus: staging after 0.8437s gives 844.
	/// </summary>
	public void Staged(Side side)
	{
		if (stageInfo.stage[(int)side] == Lights.PreStage)
		{
			this.Stage(side, Lights.Staged);
			
			if (side == Side.Right)
			{
				stageInfo.earntBhp[(int)side] = Mathf.RoundToInt((GameModeMachine.time - stageInfo.startedStaging) * 1000);
				
				this.descriptions[(int)LightDescriptions.Staged].Text = "STAGED IN " + (GameModeMachine.time - stageInfo.startedStaging) + "s";
				this.descriptions[(int)LightDescriptions.BhpGained].Text = "+" + stageInfo.earntBhp[(int)side] + " BHP!";
				
				this.ShowDescription(LightDescriptions.Staged);
				this.ShowDescription(LightDescriptions.BhpGained);
			}
		}
	}

	public void Stage(Side side, Lights lightStage)
    {
		// Setting the light a side already shows is ignored, so times and the listener call happen
		// once per change.
		if (stageInfo.stage[(int)side] != lightStage)
		{
			stageInfo.stage[(int)side] = lightStage;
			stageInfo.stageEntered[(int)side] = GameModeMachine.time;
			stageInfo.lastStageEntered = GameModeMachine.time;
			// Lights the new stage's button without putting out earlier ones, so the lights build
			// up until Reset hides them.
			sides[(int)side][(int)lightStage].Hide(false);
			
			if (this.onLightChanged != null)
			{
				this.onLightChanged(side, lightStage);
			}
		}
    }
}
