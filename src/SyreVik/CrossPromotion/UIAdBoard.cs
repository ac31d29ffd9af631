using UnityEngine;
using SyreVik.Framework;
using SyreVik.Framework.UI;

namespace SyreVik.CrossPromotion
{
	/// <summary>
	/// Board that shows one ad at a time; a new ad replaces the one on it.
	/// </summary>
	public class UIAdBoard : UIBasePanel
	{
		private AdItem mAdItem;

		public static void Show( AdItem inAdItem )
		{
			GameManager.GetFramework<UIManager>().ShowPanel( "UIAdBoard", SyreVik.Framework.UIAnchorName.CENTER, inAdItem );
		}

		/// <summary>
		/// Puts the ad under AnimationTarget, so it moves with the board.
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
