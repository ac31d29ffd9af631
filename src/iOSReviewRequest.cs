using UnityEngine;
#if UNITY_IOS
using UnityEngine.iOS;
#endif
using System.Runtime.InteropServices;

public class iOSReviewRequest : MonoBehaviour {

#if UNITY_IOS
	[DllImport("__Internal")]
	private static extern void openStoreProductWithiTunesItemIdentifier(string identifier);
#endif

	public static void Request() {
#if UNITY_IOS
	#if UNITY_5_6_OR_NEWER
		Device.RequestStoreReview ();
	#else
		openStoreProductWithiTunesItemIdentifier("YOUR_APP_STORE_ID");
	#endif
#endif
	}

}
