/*
 * Shows numbered tutorial pages inside a panel, loading each page prefab on first use and caching
 * it by index. OnShow pauses the game when a depth-mask camera exists, reads the start page and
 * full-version flag from TutorialData, and shows that page. Next and previous events wrap around
 * the three pages. OnHide resumes the game and records the last page shown as read in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RunForMoney;

public class TutorialPage : UIBasePanel 
{
	public enum PAGE
	{
		BASIC_UI = 1,
		HUNTER_RELEASED = 2,
		TARGETED = 3
	}

	public class	TutorialData
	{
		public int Index
		{
			get; set;
		}

		public bool IsFullVer
		{
			get; set;
		}
	}

	private const int 	TOTAL_PAGE = 3;
	private const string PAGE_PREFIX = "Page";

	public UIImageButton NextPageButton;
	public UIImageButton PrevPageButton;

	private GameObject 	mCurrentActivePage;
	private int 		mCurrentPageIndex;

	private Camera 		mDepthMaskCamera;

	private bool		mIsFullVer;

	private IDictionary<int, GameObject> mPages;

	private const string IS_READ_PREFIX	= "PAGE_IS_READ";

	/// <summary>
	/// A page counts as read once its key exists; the stored value is ignored.
	/// </summary>
	public static bool IsRead( int index)
	{
		string key = IS_READ_PREFIX + index.ToString();

		if ( PlayerPrefs.HasKey( key ) )
			return true;

		return false;
	}

	// Use this for initialization
	void Start () {		
		GameManager.Instance.RegisterEvent ( GameEvent.TUTORIAL_PAGE_HIDE, this, Hide );
		GameManager.Instance.RegisterEvent ( GameEvent.TUTORIAL_PAGE_NEXT, this, OnNextPage );
		GameManager.Instance.RegisterEvent ( GameEvent.TUTORIAL_PAGE_PREV, this, OnPrevPage );

	}
	
	void OnDestroy() {
		GameManager.Instance.UnRegisterEvent ( GameEvent.TUTORIAL_PAGE_HIDE, this );
        GameManager.Instance.UnRegisterEvent ( GameEvent.TUTORIAL_PAGE_NEXT, this );
        GameManager.Instance.UnRegisterEvent ( GameEvent.TUTORIAL_PAGE_PREV, this );
	}


	/// <summary>
	/// Later calls reuse the cached camera instead of searching again.
	/// </summary>
	private void CacheDepthCamera()
	{
		if ( mDepthMaskCamera != null )
			return;

		foreach( Camera cam in Camera.allCameras)
		{
			if ( cam.name.StartsWith("DepthMaskCamera") )
			{
				mDepthMaskCamera = cam;
				break;
			}
		}
	}

	protected override void OnShow(object data)
	{
		CacheDepthCamera();
		if ( mDepthMaskCamera != null ) 
		{ 
			mDepthMaskCamera.depth = 1;
			// game PAUSE
			GameManager.Instance.Pause();
		}

		InitOrder();

		// data must be a non-null TutorialData; any other value throws here.
		TutorialData tutorialData = (TutorialData)data;
		int pageIndex = tutorialData.Index;
		mIsFullVer = tutorialData.IsFullVer;

		SetPageButtonActive( mIsFullVer );		
		ShowPage( pageIndex );
	}
		
	protected override void	OnHide()
	{
		CacheDepthCamera();

		if ( mDepthMaskCamera != null ) 
		{
			// Depth is set back to 3 only outside the full version; in the full version it stays
			// at 1 after hiding.
			if ( !mIsFullVer)
				mDepthMaskCamera.depth = 3;
		}

		GameManager.Instance.Resume();
		// Must run before the index is reset below, or the read flag would be stored under index
		// 0.
		SetIsRead( mCurrentPageIndex );
		mCurrentPageIndex = 0;
	}

	private void OnNextPage()
	{
		// Wraps around: from page 3 the next page is 1.
		if ( mCurrentPageIndex + 1 <= TOTAL_PAGE)
		{
			ShowPage( mCurrentPageIndex + 1);
		}
		else
		{
			ShowPage( 1 );
		}
	}

	private void OnPrevPage()
	{
		// From page 1 the previous page is TOTAL_PAGE, so 3.
		if ( mCurrentPageIndex - 1 > 0)
		{
			ShowPage( mCurrentPageIndex - 1);
		}
		else
		{
			ShowPage( TOTAL_PAGE );
		}
	}

	private void ShowPage( int index ) 
	{
		if ( mPages == null)
			mPages = new Dictionary<int, GameObject>();

		if ( mCurrentActivePage != null )
		{
			mCurrentActivePage.SetActive( false );
			mCurrentActivePage = null;
			mCurrentPageIndex = 0;
		}
	
		GameObject page = null;

		if ( mPages.ContainsKey( index ) )
		{
			page = mPages[index];
			page.SetActive( true );
		}
		else
		{
			string pageName = PAGE_PREFIX + index.ToString();
			// With stick control, page 1 loads the alternate prefab Page1_1 instead of Page1.
			if ( IsStickControl() && index == (int)PAGE.BASIC_UI) {
				pageName = PAGE_PREFIX + index + "_1";
			}

			string pagePath = "UIPrefabs/Tutorial/" + pageName;
			page = Instantiate( Resources.Load ( pagePath ) ) as GameObject;
			// New pages are parented to this panel at half scale, centred, at the panel's own z.
			page.transform.parent = this.gameObject.transform;

			Vector3 localScale = Vector3.one;  
			localScale.x = 0.5f;
			localScale.y = 0.5f;

			page.transform.localScale = localScale;

			Vector3 locPosition = Vector3.zero;
			locPosition.z = this.gameObject.transform.localPosition.z;
			page.transform.localPosition = locPosition ;
			
			page.SetActive( true );		
			// Cached pages are only reactivated later, so the variant chosen on first load stays
			// even if the control setting changes.
			mPages[index] = page;
		}
		mCurrentActivePage = page;
		mCurrentPageIndex = index;
    }

    /// <summary>
    /// Returns true when the control setting is 0 or was never saved.
    /// </summary>
    public bool IsStickControl()
    {
        if(PlayerPrefs.HasKey("PLAYER_SETTING_CONTROL"))
        {
            int controlSetting = PlayerPrefs.GetInt("PLAYER_SETTING_CONTROL");
            if(controlSetting == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
			return true;
        }
    }

    private void	SetPageButtonActive( bool active )
	{
		if ( NextPageButton != null )
			NextPageButton.gameObject.SetActive( active );

		if ( PrevPageButton != null  )
			PrevPageButton.gameObject.SetActive( active );
	}

	private void	InitOrder()
	{
		Vector3	locPos = Vector3.zero;
		locPos.z = -20;
		this.transform.localPosition = locPos;
	}

	private void	SetIsRead( int index )
	{
		string key = IS_READ_PREFIX +  index.ToString();
	
		// Only the first read of a page is stored, so the pre-game event fires only the first time
		// page 1 is read.
		if ( !PlayerPrefs.HasKey( key ) )
		{
			PlayerPrefs.SetInt( key , 1);
			if ( index == (int)PAGE.BASIC_UI )
				GameManager.Instance.SendMessage ( GameEvent.PRE_GAME_SHOW );
		}
	}
}
