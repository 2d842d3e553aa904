/// <summary>
/// The version of the installed game, compared with the saved one to update old saves.
/// </summary>
public static class iPhoneExtra
{
	public static float Version
	{
		get
		{
			return StaticSettings.bundleVersion;
		}
	}
}
