// Stand-in for the i-mobile ad SDK's Unity plugin (IMobileSdkAdsUnityPlugin, IMobileIconParams,
// IMobileEventReceiver): no ads are shown; each call is printed and views get ids 1, 2, 3...
using UnityEngine;

public static class IMobileSdkAdsUnityPlugin {
	public enum AdType {
		Inline,
		Icon,
	}

	public enum AdAlignPosition {
		Center,
	}

	public enum AdValignPosition {
		Bottom,
	}

	private static int sLastViewId = 0;

	public static void registerFullScreen(string publisherId, string mediaId, string spotId){
		Debug.Log("IMobileSdkAdsUnityPlugin.registerFullScreen(" + publisherId + ", " + mediaId + ", " + spotId + ")");
	}

	public static void registerInline(string publisherId, string mediaId, string spotId){
		Debug.Log("IMobileSdkAdsUnityPlugin.registerInline(" + publisherId + ", " + mediaId + ", " + spotId + ")");
	}

	public static void start(string spotId){
		Debug.Log("IMobileSdkAdsUnityPlugin.start(" + spotId + ")");
	}

	/// <summary>
	/// Full-screen ad.
	/// </summary>
	public static void show(string spotId){
		Debug.Log("IMobileSdkAdsUnityPlugin.show(" + spotId + ")");
	}

	/// <summary>
	/// Ad view at a pixel position; gives the new view's id.
	/// </summary>
	public static int show(string spotId, AdType adType, int left, int top, IMobileIconParams iconParams){
		sLastViewId++;
		Debug.Log("IMobileSdkAdsUnityPlugin.show(" + spotId + ", " + adType + ", " + left + ", " + top
			+ ", iconTitleEnable " + iconParams.iconTitleEnable + ", iconNumber " + iconParams.iconNumber + ") -> view " + sLastViewId);
		return sLastViewId;
	}

	/// <summary>
	/// Ad view aligned on the screen; gives the new view's id.
	/// </summary>
	public static int show(string spotId, AdType adType, AdAlignPosition align, AdValignPosition valign, bool sizeAdjust){
		sLastViewId++;
		Debug.Log("IMobileSdkAdsUnityPlugin.show(" + spotId + ", " + adType + ", " + align + ", " + valign + ", " + sizeAdjust + ") -> view " + sLastViewId);
		return sLastViewId;
	}

	public static void setVisibility(int adViewId, bool visible){
		Debug.Log("IMobileSdkAdsUnityPlugin.setVisibility(" + adViewId + ", " + visible + ")");
	}
}

public class IMobileIconParams {
	public bool iconTitleEnable = true;
	public int iconNumber = 0;
}

/// <summary>
/// The SDK's events would come to this receiver; here none come.
/// </summary>
public class IMobileEventReceiver {
	public static void Init(){
		Debug.Log("IMobileEventReceiver.Init: event receiver registered");
	}
}
