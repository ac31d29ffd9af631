namespace SyreVik.CrossPromotion
{
	/// <summary>
	/// A report to the ad server: which app showed which ad, and what happened (for OnCrossEvent).
	/// </summary>
	public class CrossEvent
	{
		public string App;
		public string BundleName;
		public string Event;
	}
}
