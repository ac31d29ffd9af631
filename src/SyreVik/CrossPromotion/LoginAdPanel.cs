using SyreVik.Framework;
using SyreVik.Framework.UI;

namespace SyreVik.CrossPromotion
{
	/// <summary>
	/// Panel for the ad shown at login; it holds its ad as the ad board does.
	/// </summary>
	public class LoginAdPanel : UIAdBoard
	{
		public static new void Show( AdItem inAdItem )
		{
			GameManager.GetFramework<UIManager>().ShowPanel( "LoginAdPanel", SyreVik.Framework.UIAnchorName.CENTER, inAdItem );
		}
	}
}
