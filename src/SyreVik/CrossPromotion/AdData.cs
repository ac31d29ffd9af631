namespace SyreVik.CrossPromotion
{
	/// <summary>
	/// One ad: the asset bundle that holds it and the bundle's version for the download cache.
	/// </summary>
	public class AdData
	{
		/// <summary>
		/// The "os" values sent to the ad server.
		/// </summary>
		public static string s_Android_APType = "android";
		public static string s_iOS_APType = "ios";

		public string BundleName;
		public int Version;
	}
}
