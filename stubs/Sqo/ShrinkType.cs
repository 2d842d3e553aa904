// Replacement for the Siaqodb object database: the kinds of shrink SiaqodbUtil.Shrink takes.
namespace Sqo
{
	/// <summary>
	/// Every kind keeps the records and their OIDs (the game keys its rows by OID).
	/// </summary>
	public enum ShrinkType
	{
		Normal,
		ForceClaimSpace,
		Total
	}
}
