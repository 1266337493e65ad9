/*
 * Acts as the scene root. Start sets up game data, level config and the platform interface, then
 * shows either a lock view or the menu. Each page change sends Dispose to the current page, hides
 * flow ads and shows or hides the banner. It then instantiates the prefab for the index under this
 * object and starts a coroutine that calls the page's OnInit a frame later. BackToPage does the
 * same, but first shows an interstitial when leaving the game page.
 */
using UnityEngine;
using System.Collections;

public class GameControl : MonoBehaviour {
	public static int MENU_INDEX = 0;
	public static int LEVEL_INDEX = 1;
	public static int HELP_INDEX = 2;
	public static int GAME_INDEX = 3;
	
	public MenuPage MenuPage_link;
	public LevelPage LevelPage_link;
	public HelpPage HelpPage_link;
	public MainPage MainPage_link;
	public LockGameView LockGameView_link;
	public IphoneInterface IphoneInterface_link;
	
	public ScreenAdaptation CameraAdaptation;
	public SoundManage Sound;
	public MusicManage Music;
	public FlowAds FlowAdsObject;
	public AdS AdsObject;
	
	private PageInterface CurrentPage;
	/// <summary>
	/// Stays -1 until the first page is made; BackToPage compares it against GAME_INDEX.
	/// </summary>
	private int CurrentIndex = -1;
	
	void Start() {
		GameData.InitAry();
		// Runs only while the static map is unset, so level data is built once.
		if (LevelConfig.map == null) {
			LevelConfig.init();
		}
		if (GameData.Platform == GameConfig.IPHONE) {
			GameData.GameInterface = (IphoneInterface)Instantiate(IphoneInterface_link);
			(GameData.GameInterface as IphoneInterface).init();
		} else {
			GameData.GameInterface = new GameObject("AndroidManager").AddComponent<AndroidInterface>();
		}
		GameData.GameInterface.Control = this;
		GameData.Phone_UUID = SystemInfo.deviceUniqueIdentifier;
		GameData.InitGameData();
		
		CameraAdaptation.init();
		
		Music.Resume();
		FlowAdsObject.Control = this;
		
		if (GameData.needUpdateOnline) {
			GameData.GameInterface.UpdateOnlineConfig();
		}
		
		// If the game is not verified, only the lock view is shown and no page is created.
		if (!GameData.VerifyGame) {
			LockGameView LockView = (LockGameView)Instantiate(LockGameView_link);
			LockView.transform.parent = transform;
			LockView.init();
		} else {
			GoToPage(MENU_INDEX, null);
		}
	}
	
	public void GoToPage(int index, Hashtable Para) {
		ChangePage(index, Para);
	}
	
	public void BackToPage(int index, Hashtable Para) {
		if (CurrentIndex == GAME_INDEX) {
			GameData.ShowInterstitial();
		}
		ChangePage(index, Para);
	}
	
	private void ChangePage(int index, Hashtable Para) {
		// Null before the first page, so the first change disposes nothing.
		if (CurrentPage != null) {
			//the page's own (hiding) Dispose
			CurrentPage.SendMessage("Dispose");
		}
		FlowAdsObject.HideFlowAds();
		// The banner is hidden only for the game page when ShowMainAd is off; every other page
		// shows it.
		if (index == GAME_INDEX && !GameData.ShowMainAd) {
			GameData.HideAd();
		} else {
			GameData.ShowAd();
		}
		
		if (index == MENU_INDEX) {
			CurrentPage = (PageInterface)Instantiate(MenuPage_link);
		} else if (index == LEVEL_INDEX) {
			CurrentPage = (PageInterface)Instantiate(LevelPage_link);
		} else if (index == HELP_INDEX) {
			CurrentPage = (PageInterface)Instantiate(HelpPage_link);
		} else {
			CurrentPage = (PageInterface)Instantiate(MainPage_link);
		}
		CurrentPage.transform.parent = transform;
		// Set before the page's init, so a later BackToPage sees which page is leaving.
		CurrentIndex = index;
		StartCoroutine(InitPage(CurrentPage, index, Para));
	}
	
	//the page's Start runs first (before its first frame), then its OnInit
	IEnumerator InitPage(PageInterface page, int index, Hashtable Para) {
		yield return null;
		// A page of any other type gets no OnInit call.
		if (page is MenuPage) {
			(page as MenuPage).OnInit(this, index, Para);
		} else if (page is LevelPage) {
			(page as LevelPage).OnInit(this, index, Para);
		} else if (page is HelpPage) {
			(page as HelpPage).OnInit(this, index, Para);
		} else if (page is MainPage) {
			(page as MainPage).OnInit(this, index, Para);
		}
	}
	
	public void ShowAd() {
		AdsObject.gameObject.SetActive(true);
	}
	
	public void HideAd() {
		AdsObject.gameObject.SetActive(false);
	}
	
	public void ShowInterstitial() {
		// Only prints a line; this method shows nothing.
		print("ShowInterstitial");
	}
}
