using UnityEngine;
using SyreVik.Framework;
using SyreVik.Framework.UI;

namespace SyreVik.CrossPromotion
{
	/// <summary>
	/// Panel for the ad shown at login; a new ad replaces the one on it.
	/// </summary>
	public class LoginAdPanel : UIBasePanel
	{
		private AdItem mAdItem;

		public static void Show( AdItem inAdItem )
		{
			GameManager.GetFramework<UIManager>().ShowPanel( "LoginAdPanel", SyreVik.Framework.UIAnchorName.CENTER, inAdItem );
		}

		/// <summary>
		/// Puts the ad under AnimationTarget, so it moves with the panel.
		/// </summary>
		protected override void OnShow( object data )
		{
			if( mAdItem != null )
			{
				Destroy( mAdItem.gameObject );
			}

			mAdItem = data as AdItem;
			mAdItem.transform.parent = AnimationTarget.transform;
			mAdItem.transform.localPosition = Vector3.zero;
			mAdItem.transform.localScale = Vector3.one;
		}
	}
}
