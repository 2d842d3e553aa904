// Replacement for EZGUI's SpriteText: a text label. Holds its text, its colour and whether it is
// hidden; nothing is drawn.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	public Color color = Color.white;

	[SerializeField]
	protected string text = "";
	protected bool hidden;

	public string Text
	{
		get { return text; }
		set { text = value ?? ""; }
	}

	public void SetColor(Color c)
	{
		color = c;
	}

	public virtual void Hide(bool tf)
	{
		hidden = tf;
	}

	public bool IsHidden()
	{
		return hidden;
	}
}
