using System.Collections.Generic;

namespace SyreVik.CrossPromotion
{
	/// <summary>
	/// An ad list as the ad server sends it, and the order the ads are played in.
	/// </summary>
	public class AdDataSetting
	{
		public List<AdData> m_AdList = new List<AdData>();

		/// <summary>
		/// Indexes into m_AdList.
		/// </summary>
		public List<int> m_PlayListOrder = new List<int>();

		/// <summary>
		/// Plays every ad once, in list order.
		/// </summary>
		public void CreatePlayListOrder()
		{
			m_PlayListOrder.Clear();
			for( int i = 0; i < m_AdList.Count; ++i )
			{
				m_PlayListOrder.Add( i );
			}
		}
	}
}
