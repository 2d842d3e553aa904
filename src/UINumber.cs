using UnityEngine;

/// <summary>
/// A number on screen. SetNumber shows a value at once; setting Number counts the shown value up
/// or down to it.
/// </summary>
public class UINumber : MonoBehaviour
{
	public SpriteText text;
	/// <summary>
	/// How far the shown value counts per second.
	/// </summary>
	public float speed = 500f;
	
	private float shown;
	
	public int Number { get; set; }
	
	public void SetNumber(int number)
	{
		Number = number;
		shown = number;
		text.Text = number.ToString();
	}
	
	private void Update()
	{
		if (shown != Number)
		{
			shown = Mathf.MoveTowards(shown, Number, speed * Time.deltaTime);
			text.Text = Mathf.RoundToInt(shown).ToString();
		}
	}
}
