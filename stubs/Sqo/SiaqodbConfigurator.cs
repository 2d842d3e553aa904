// Replacement for the Siaqodb object database: store-wide settings.
namespace Sqo
{
	public static class SiaqodbConfigurator
	{
		/// <summary>
		/// The last key given to SetLicense. Nothing checks it.
		/// </summary>
		internal static string LicenseKey { get; private set; }
		
		public static void SetLicense(string key)
		{
			LicenseKey = key;
		}
	}
}
