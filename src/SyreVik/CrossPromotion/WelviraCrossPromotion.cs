using UnityEngine;
using System.Collections;
using SyreVik.Framework;
using SimpleJson;
using SyreVik.Util;
using System;
using System.Collections.Generic;

namespace SyreVik.CrossPromotion
{
	public class WelviraCrossPromotion
	{
		public static bool sIsAdListGet = false;
		public static bool sIsLoginAdGet = false;

		private static AdDataSetting sAdDataSetting;
		private static int sCurrentAdIndex = 0;

		private static AdDataSetting sLoginAdDataSetting;

		public static event Action OnAdListReceived;
		public static event Action OnAdListRequestFailed;
		public static event Action<AdItem> OnAdReceived;

		public static void GetLoginSetting( string appName, Action<AdDataSetting> inCallback )
		{
			GameManager.GetFramework<WWWManager>().m_IP = CrossPromotionSettings.AdServerIp;
			GameManager.GetFramework<WWWManager>().m_Port = CrossPromotionSettings.AdServerPort;
			
			JsonObject args = new JsonObject { { "app",appName } };
			args[ "os" ] = GetOS();
			
			GameManager.GetFramework<WWWManager>().Request( "AdHandler.GetLoginSetting", args, ( inError, inResult ) =>
				{
					if( inError != null || inResult == null )
					{
						if( inCallback != null )
							inCallback( sLoginAdDataSetting );
						return;
					}
					
					sLoginAdDataSetting = JsonSerializer.s_JsonSerializer.Deserialize<AdDataSetting>( inResult );
					
					if( inCallback != null )
						inCallback( sLoginAdDataSetting );
				} );
		}

		public static IEnumerator LoadLoginADAssetBundle()
		{
			foreach( AdData theAdData in sLoginAdDataSetting.m_AdList )
			{
				string url = CrossPromotionSettings.AssetBundleServerUrl + string.Format( "{0}{1}", theAdData.BundleName, FileFormatStr() );
				WWW www = WWW.LoadFromCacheOrDownload( url, theAdData.Version );
				yield return www;
				
				AssetBundle bundle = www.assetBundle;
				if( bundle != null )
				{
					GameObject prefab = bundle.Load( theAdData.BundleName, typeof( GameObject ) ) as GameObject;
					GameObject theGameObject = GameObject.Instantiate( prefab ) as GameObject;
					AdItem newAdItem = theGameObject.AddComponent<AdItem>();
					newAdItem.Data = theAdData;
					LoginAdPanel.Show(  newAdItem );
					sIsLoginAdGet = true;
					bundle.Unload( false );
				}
				www.Dispose();
			}
		}
		
		public static void RequestAdList( string appName, Action<AdDataSetting> inCallback )
		{
			GameManager.GetFramework<WWWManager>().m_IP = CrossPromotionSettings.AdServerIp;
			GameManager.GetFramework<WWWManager>().m_Port = CrossPromotionSettings.AdServerPort;

			JsonObject args = new JsonObject { { "app",appName } };
			args[ "os" ] = GetOS();
			
			GameManager.GetFramework<WWWManager>().Request( "AdHandler.GetAdSetting", args, ( inError, inResult ) =>
			   {
					if( inError != null || inResult == null )
					{
						if( inCallback != null )
							inCallback( sAdDataSetting );
						OnRequestListFailed( inError );
						return;
					}
					
					AdDataSetting theSetting = JsonSerializer.s_JsonSerializer.Deserialize<AdDataSetting>( inResult );
					theSetting.CreatePlayListOrder();
					sAdDataSetting = theSetting;
					
					if( inCallback != null )
						inCallback( sAdDataSetting );

					OnRequestListSuccess( null );
			   	} );
		}

		public static void SendCrossShow( CrossEvent inOnCrossEvent )
		{
			JsonObject args = JsonSerializer.s_JsonSerializer.SerializeToJson( inOnCrossEvent );
			GameManager.GetFramework<WWWManager>().Request( "AdHandler.OnCrossShow", args, ( inError, inResult ) =>
				{
			   	} );
		}

		public static void SendCrossEvent( CrossEvent inOnCrossEvent )
		{
			JsonObject args = JsonSerializer.s_JsonSerializer.SerializeToJson( inOnCrossEvent );
			GameManager.GetFramework<WWWManager>().Request( "AdHandler.OnCrossEvent", args, ( inError, inResult ) =>
				{
			   	} );
		}
		
		static object GetOS()
		{
			#if UNITY_ANDROID
			return AdData.s_Android_APType;
			#elif UNITY_IPHONE
			return AdData.s_iOS_APType;
			#else
			return AdData.s_Android_APType;
			#endif
		}

		public static void RequestAdList( string appName )
		{
			Debug.Log( "RequestAdList for app:" + appName );
			RequestAdList( appName, null );
		}
		
		static void OnRequestListSuccess( object data )
		{
			sIsAdListGet = true;

			if( OnAdListReceived != null )
				OnAdListReceived();
		}
		
		static void OnRequestListFailed( object data )
		{
			if( OnAdListRequestFailed != null )
				OnAdListRequestFailed();
		}

		public static IEnumerator RequestNextAd()
		{
			Debug.Log( "RequestNextAd" );
			
			if( sAdDataSetting.m_PlayListOrder.Count > 0 )
			{
				if( sCurrentAdIndex >= sAdDataSetting.m_PlayListOrder.Count )
				{
					sCurrentAdIndex = 0;
				}
				int nextOrder = sAdDataSetting.m_PlayListOrder[ sCurrentAdIndex ];
				AdData nextAd = sAdDataSetting.m_AdList[ nextOrder ];
                string url = CrossPromotionSettings.AssetBundleServerUrl + string.Format( "{0}{1}", nextAd.BundleName, FileFormatStr() );
				WWW www = WWW.LoadFromCacheOrDownload( url, nextAd.Version );
				yield return www;
				
				AssetBundle bundle = www.assetBundle;
				if( bundle != null )
				{
					GameObject adPrefab = bundle.Load( nextAd.BundleName, typeof( GameObject ) ) as GameObject;
					GameObject theGameObject = GameObject.Instantiate( adPrefab ) as GameObject;
					AdItem newAdItem = theGameObject.AddComponent<AdItem>();
					newAdItem.Data = nextAd;
					ShowAdBoard( newAdItem );
					if( OnAdReceived != null )
						OnAdReceived( newAdItem );
					sCurrentAdIndex++;
					bundle.Unload( false );
				}
				www.Dispose();
			}
		}
		
		private static void ShowAdBoard( AdItem inAdItem )
		{
			UIAdBoard.Show( inAdItem );
		}

        private static string FileFormatStr()
        {
            string returnString = ".unity3d";
            switch( CrossPromotionSettings.AssetBundleType )
            {
                case AssetBundleType.android:
                    returnString = ".android.unity3d";
                    break;
                case AssetBundleType.ios:
                    returnString = ".ios.unity3d";
                    break;
            }

            return returnString;
        }
	}
}
