using UnityEngine;

/// <summary>
/// The garage panel for buying one part: its price in cash or in the store, its power and a
/// turning preview.
/// </summary>
public class UIGarageBuyInfo : Menu
{
	public SpriteText inapp;
	public SpriteText ingame;
	public SpriteText part;
	public SpriteText power;
	public UIButton inappButton;
	public UIButton buy;
	public Transform objectPosition;
	
	public GameObject loadedObject { get; set; }
}
