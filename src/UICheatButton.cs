using UnityEngine;

/// <summary>
/// One store product in the garage's cheat menu.
/// </summary>
public class UICheatButton : MonoBehaviour
{
	public int productIdentifier;
	public UIButton button;
	public SpriteText description;
	public SpriteText price;
}
