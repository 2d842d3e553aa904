/// <summary>
/// Puts texts on screen in the player's language. English is the only language, and its text is
/// the key itself.
/// </summary>
public static class Language
{
	public static string DefaultLanguage()
	{
		return "English";
	}
	
	public static void Update(SpriteText text, string key)
	{
		if (text != null)
		{
			text.Text = key;
		}
	}
}
