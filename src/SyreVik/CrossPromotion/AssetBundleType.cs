namespace SyreVik.CrossPromotion
{
	/// <summary>
	/// Which platform's bundle files to download.
	/// </summary>
	public enum AssetBundleType
	{
		android,
		ios,
	}
}
