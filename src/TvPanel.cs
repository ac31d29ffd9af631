using UnityEngine;
using RunForMoney;

public class TvPanel : UIBasePanel {

	public UILabel TitleLabel;
	public UILabel DescLabel;

	// Use this for initialization
	void	Start () {
		GameManager.Instance.RegisterEvent ( GameEvent.TV_HIDE, this, Hide );
		GameManager.Instance.RegisterEvent ( GameEvent.LINK_TO_FUJI_TV, this, LinkToFujiTV);
		GameManager.Instance.RegisterEvent ( GameEvent.LINK_TO_VIDEOLAND, this, LinkToVideoLand );
	}
	
	void OnDestroy() {
		GameManager.Instance.UnRegisterEvent ( GameEvent.TV_HIDE, this );	
		GameManager.Instance.UnRegisterEvent ( GameEvent.LINK_TO_FUJI_TV, this);
		GameManager.Instance.UnRegisterEvent ( GameEvent.LINK_TO_VIDEOLAND, this );
	}

	protected override void OnShow(object data)
	{
		if ( TitleLabel != null ) {
			TitleLabel.text = Localization.Localize("COPYRIGHT_TITLE");
		}

		if ( DescLabel != null ) {

			string gameTitle = Localization.Localize("APP_NAME_IOS");

#if UNITY_ANDROID && !UNITY_EDITOR
			gameTitle = Localization.Localize("APP_NAME_ANDROID");
			
#endif

			DescLabel.text = string.Format( Localization.Localize("COPYRIGHT_DESC"),  gameTitle);
		}


	}

	void LinkToFujiTV()
	{
		Application.OpenURL("http://www.fujitv.co.jp/tosochu/index.html");
	}

	void LinkToVideoLand()
	{
		Application.OpenURL("http://japan.videoland.com.tw/channel/1007a/");
	}
}
