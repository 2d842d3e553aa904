/// <summary>
/// The content tier the device runs: below 25 fps the low tier.
/// </summary>
public enum TargetPlatformEnum
{
	Android_Low,
	Android_High
}

public static class TargetPlatform
{
	public static TargetPlatformEnum PlatformExact = TargetPlatformEnum.Android_High;
}
