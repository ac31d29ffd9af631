/*
 * Wraps a native ad plugin in static helpers driven by the Android ids in IMobileSettings. Init
 * registers and starts each full-screen, icon and banner spot whose id is not empty, then sets up
 * the event receiver. The show methods display ads by spot id. The icon ad's view id is kept in
 * sIconAdViewId, so ShowIconAd reuses an existing view and SetAdVisible(AdType) acts only once one
 * exists. A pixel-to-dp conversion scales by screen DPI against a 160 baseline.
 */
using UnityEngine;
using System;
using SyreVik.Ads;

/// <summary>
/// Marker attribute only: the constructor discards its type argument and stores nothing.
/// </summary>
public sealed class MonoPInvokeCallbackAttribute : Attribute
{
    public MonoPInvokeCallbackAttribute(Type type)
    {
    }
}

namespace SyreVik.Ads
{
	//
	// アイモバ広告を扱うStaticクラスです。
	//
	public class IMobileAdsHelper
	{
		/// <summary>
		/// Serves both as the fallback when DPI is unknown and as the 1x baseline for scaling.
		/// </summary>
		private const float DEFAULT_DPI = 160;

		// 広告の種類の定義です。
		public enum AdType
		{
			WALL, 	// フルスクリーン広告
			ICON	// アイコン広告
		}

		// アイコン広告のID
		public static int sIconAdViewId = 0;

		//
		// アイモバの初期化を行います。
		//
		public static void Init()
		{
			// フルスクリーン広告を初期化
			if (IMobileSettings.AndroidWallSpotId.Length > 0)
			{
				IMobileSdkAdsUnityPlugin.registerFullScreen(IMobileSettings.AndroidPublisherId, IMobileSettings.AndroidMediaId, IMobileSettings.AndroidWallSpotId);
				IMobileSdkAdsUnityPlugin.start(IMobileSettings.AndroidWallSpotId);
			}

			// アイコン広告を初期化
			if (IMobileSettings.AndroidIconSpotId.Length > 0)
			{
				// Icon and banner spots both go through registerInline, while the full-screen spot
				// uses registerFullScreen; each registered spot is then started by its own id.
				IMobileSdkAdsUnityPlugin.registerInline(IMobileSettings.AndroidPublisherId, IMobileSettings.AndroidMediaId, IMobileSettings.AndroidIconSpotId);
				IMobileSdkAdsUnityPlugin.start(IMobileSettings.AndroidIconSpotId);
			}

			// バナー広告を初期化
			if (IMobileSettings.AndroidBannerSpotId.Length > 0)
			{
				IMobileSdkAdsUnityPlugin.registerInline(IMobileSettings.AndroidPublisherId, IMobileSettings.AndroidMediaId, IMobileSettings.AndroidBannerSpotId);
				IMobileSdkAdsUnityPlugin.start(IMobileSettings.AndroidBannerSpotId);
			}

			// イベント用のクラスを登録します。
			IMobileEventReceiver.Init();
			
			// Logs the banner ids even when the banner spot was empty and skipped.
			Debug.Log(String.Format("banner: pid {0} mid {1} spot {2}",
				IMobileSettings.AndroidPublisherId, IMobileSettings.AndroidMediaId, IMobileSettings.AndroidBannerSpotId));
			Debug.Log("IMobile init.");
		}

		//
        // フルスクリーン広告を表示します。
        //
		public static void ShowFullScreenAd()
		{
			IMobileSdkAdsUnityPlugin.show(IMobileSettings.AndroidWallSpotId);
		}

		//
		// アイコン広告を表示します。
		//
		public static int ShowIconAd(int left, int top)
		{
			// Icon titles default to shown.
			return ShowIconAd(left, top, true);
		}

		//
		// アイコン広告を表示します。
		//
		public static int ShowIconAd(int left, int top, bool titleEnable)
		{
			//----- すでにアイコン広告を表示している場合 -----
			if (sIconAdViewId != 0)
			{
				// A value of 0 means no icon view yet; otherwise the existing view is just made
				// visible, and the new left, top and title flag are ignored.
				SetAdVisible(sIconAdViewId, true);
				return sIconAdViewId;
			}

			//----- アイコン広告を表示 -----
			IMobileIconParams iconParams = new IMobileIconParams();
			iconParams.iconTitleEnable = titleEnable;
			// The returned view id is stored so later calls can reuse or hide this view.
			sIconAdViewId = IMobileSdkAdsUnityPlugin.show(IMobileSettings.AndroidIconSpotId, IMobileSdkAdsUnityPlugin.AdType.Inline, left, top, iconParams);

			// idを返して終了
			return sIconAdViewId;
		}

		//
		// アイコン広告を指定位置に表示
		//
		public static int ShowIconAdNew(int left, int top, int iconNumber)
		{
			IMobileIconParams iconParams = new IMobileIconParams();
			iconParams.iconNumber = iconNumber;
			iconParams.iconTitleEnable = false;
			
			// Always creates a new view and overwrites sIconAdViewId, so the earlier view's id is
			// no longer held here.
			sIconAdViewId = IMobileSdkAdsUnityPlugin.show(IMobileSettings.AndroidIconSpotId, IMobileSdkAdsUnityPlugin.AdType.Inline, left, top, iconParams);
			return sIconAdViewId;
		}

	
		//
		// バナー広告を表示。
		//
		public static void ShowBanner()
		{
			// The banner is anchored bottom-center, and its return value is discarded.
			IMobileSdkAdsUnityPlugin.show(IMobileSettings.AndroidBannerSpotId, IMobileSdkAdsUnityPlugin.AdType.Icon,
			                              IMobileSdkAdsUnityPlugin.AdAlignPosition.Center, IMobileSdkAdsUnityPlugin.AdValignPosition.Bottom, true);
		}

		//
		// 広告の表示・非表示を設定
		//
		public static void SetAdVisible(AdType adType, bool visible)
		{
			// アイコン広告 && 表示済み
			if (adType == AdType.ICON && sIconAdViewId != 0)
			{
				// WALL requests, and ICON requests before any icon view exists, do nothing.
				SetAdVisible(sIconAdViewId, visible);
			}
		}

		//
		// アイコン広告の表示・非表示を設定
		//
		public static void SetAdVisible(int adViewId, bool visible)
		{
			IMobileSdkAdsUnityPlugin.setVisibility(adViewId, visible);
		}

		
		//
		// デバイスのdpiを取得する
		// dpiが取得できない場合は、160dpiとして返す
		// http://developer.android.com/reference/android/view/Display.html
		//
		private static float GetDPI()
		{
			// Screen.dpi reports 0 when unknown, which falls back to 160.
			return Screen.dpi == 0 ? DEFAULT_DPI : Screen.dpi;
		}
		
		//
		// 160dpiを基準に倍率を算出
		// http://developer.android.com/reference/android/content/res/Configuration.html
		//
		private static float GetScale()
		{
			// For example, 320 dpi gives 2.0, and unknown dpi gives 1.0.
			return GetDPI() / DEFAULT_DPI;
		}

		//
		// pixelに対応するdpを取得する
		//
		public static int PixelToDp(int px){
			// Divides by the scale, then adds 0.5 before truncating; for example, 301 px at 320
			// dpi gives 150.5 + 0.5, which becomes 151.
			return (int)((px / GetScale()) + 0.5f);
		}
	}
}
