using UnityEngine;

namespace SyreVik.Ads
{
	//
	// iMobileの情報を保持するクラスです。
	//
	public class IMobileSettings : ScriptableObject
    {
		//
		// iMobilesettingsインスタンスを保持します。
		//
		private static IMobileSettings instance;

	    //
	    // ファイル名を決定します。
	    //
	    private const string iMobileSettingsAssetName = "IMobileSettings";
	    private const string iMobileSettingsPath = "IMobile/Resources";
	    private const string iMobileSettingsAssetExtension = ".asset";

		//
	    // パブリッシャーID
	    //
	    [SerializeField]
	    private string miOSPublisherId = string.Empty;
	
	    //
	    // iOSメディアID。親アカウント単位で対応させます。
	    //
	    [SerializeField]
	    private string miOSMediaId = string.Empty;
	
	    //
	    // フルスクリーン広告の種類
	    //
	    [SerializeField]
	    private string miOSWallSpotId = string.Empty;
		
	    //
	    // アイコン広告の種類
	    //
	    [SerializeField]
	    private string miOSIconSpotId = string.Empty;
		
		//
	    // バナー広告の種類
	    //
	    [SerializeField]
	    private string miOSBannerSpotId = string.Empty;

	    //
	    // パブリッシャーID
	    //
	    [SerializeField]
	    private string mAndroidPublisherId = string.Empty;
	
	    //
	    // Androidメディア
	    //
	    [SerializeField]
	    private string mAndroidMediaId = string.Empty;
	
	    //
	    // フルスクリーン広告の種類
	    //
	    [SerializeField]
	    private string mAndroidWallSpotId = string.Empty;
		
	    //
	    // アイコン広告の種類
	    //
	    [SerializeField]
	    private string mAndroidIconSpotId = string.Empty;
		
		//
	    // バナー広告の種類
	    //
	    [SerializeField]
	    private string mAndroidBannerSpotId = string.Empty;
	
	    //
	    // iOSパブリッシャーIDプロパティ。
	    //
	    public static string iOSPublisherId
	    {
	        get
	        {
	            return Instance.miOSPublisherId;
	        }
	        set
	        {
	            if (Instance.miOSPublisherId != value)
	            {
	                Instance.miOSPublisherId = value;
	                DirtyEditor();
	            }
	        }
	    }
	
	    //
	    // iOSメディアIDプロパティ。
	    //
	    public static string iOSMediaId
	    {
	        get
	        {
	            return Instance.miOSMediaId;
	        }
	        set
	        {
	            if (Instance.miOSMediaId != value)
	            {
	                Instance.miOSMediaId = value;
	                DirtyEditor();
	            }
	        }
	    }
	
	    //
	    // iOSフルスクリーン広告の種類プロパティ。
	    //
	    public static string iOSWallSpotId
	    {
	        get
	        {
	            return Instance.miOSWallSpotId;
	        }
	        set
	        {
	            if (Instance.miOSWallSpotId != value)
	            {
	                Instance.miOSWallSpotId = value;
	                DirtyEditor();
	            }
	        }
	    }
	
	    //
	    // iOSアイコン広告の種類プロパティ。
	    //
	    public static string iOSIconSpotId
	    {
	        get
	        {
	            return Instance.miOSIconSpotId;
	        }
	        set
	        {
	            if (Instance.miOSIconSpotId != value)
	            {
	                Instance.miOSIconSpotId = value;
	                DirtyEditor();
	            }
	        }
	    }
		
	    //
	    // iOSバナー広告の種類プロパティ。
	    //
	    public static string iOSBannerSpotId
	    {
	        get
	        {
	            return Instance.miOSBannerSpotId;
	        }
	        set
	        {
	            if (Instance.miOSBannerSpotId != value)
	            {
	                Instance.miOSBannerSpotId = value;
	                DirtyEditor();
	            }
	        }
	    }

	    //
	    // AndroidパブリッシャーIDプロパティ。
	    //
	    public static string AndroidPublisherId
	    {
	        get
	        {
	            return Instance.mAndroidPublisherId;
	        }
	        set
	        {
	            if (Instance.mAndroidPublisherId != value)
	            {
	                Instance.mAndroidPublisherId = value;
	                DirtyEditor();
	            }
	        }
	    }
	
	    //
	    // AndroidメディアIDプロパティ。
	    //
	    public static string AndroidMediaId
	    {
	        get
	        {
	            return Instance.mAndroidMediaId;
	        }
	        set
	        {
	            if (Instance.mAndroidMediaId != value)
	            {
	                Instance.mAndroidMediaId = value;
	                DirtyEditor();
	            }
	        }
	    }
	
	    //
	    // Androidフルスクリーン広告の種類プロパティ。
	    //
	    public static string AndroidWallSpotId
	    {
	        get
	        {
	            return Instance.mAndroidWallSpotId;
	        }
	        set
	        {
	            if (Instance.mAndroidWallSpotId != value)
	            {
	                Instance.mAndroidWallSpotId = value;
	                DirtyEditor();
	            }
	        }
	    }
	
	    //
	    // Androidアイコン広告の種類プロパティ。
	    //
	    public static string AndroidIconSpotId
	    {
	        get
	        {
	            return Instance.mAndroidIconSpotId;
	        }
	        set
	        {
	            if (Instance.mAndroidIconSpotId != value)
	            {
	                Instance.mAndroidIconSpotId = value;
	                DirtyEditor();
	            }
	        }
	    }
		
	    //
	    // Androidバナー広告の種類プロパティ。
	    //
	    public static string AndroidBannerSpotId
	    {
	        get
	        {
	            return Instance.mAndroidBannerSpotId;
	        }
	        set
	        {
	            if (Instance.mAndroidBannerSpotId != value)
	            {
	                Instance.mAndroidBannerSpotId = value;
	                DirtyEditor();
	            }
	        }
	    }
	
		//
    	// iMobilesettingsインスタンスプロパティ。
    	//
	    private static IMobileSettings Instance
	    {
	        get
	        {
	            if (instance == null)
	            {
	                instance = Resources.Load(iMobileSettingsAssetName) as IMobileSettings;
	
	                if (instance == null)
	                {
	                    // If not found, autocreate the asset object.
	                    instance = ScriptableObject.CreateInstance<IMobileSettings>();
	                }
	            }
	
	            return instance;
	        }
	    }
	
	    private static void DirtyEditor()
	    {
	#if UNITY_EDITOR
	        UnityEditor.EditorUtility.SetDirty(Instance);
	#endif
	    }
   }
}
