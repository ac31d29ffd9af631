namespace SyreVik.CrossPromotion
{
	/// <summary>
	/// Where the ad server and the bundle files are. The start sets these before any request.
	/// </summary>
	public class CrossPromotionSettings
	{
		public static string AdServerIp = "127.0.0.1";
		public static int AdServerPort = 8080;

		/// <summary>
		/// Ends with "/"; the bundle file name is appended.
		/// </summary>
		public static string AssetBundleServerUrl = "http://127.0.0.1:8080/";
		public static AssetBundleType AssetBundleType = AssetBundleType.android;
	}
}
