/// <summary>
/// Whether the device vibrates on impacts; set from the VibrationEnabled setting.
/// </summary>
public static class Vibration
{
	public static bool vibration;
}
