using UnityEngine;

/// <summary>
/// The garage button that buys or installs every top-tier part.
/// </summary>
public class UIGarageFullPower : MonoBehaviour
{
	public SpriteText pwr;
	public SpriteText price;
	public UIButton button;
}
