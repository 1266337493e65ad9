/*
 * Base behaviour for game pages that sends music, sound, feedback and social buttons to the
 * platform interface and runs two timed popups: a rate-the-app prompt on iPhone and a
 * recommended-app prompt. Both popups share the single PopupObj slot, so only one can be open at a
 * time. Their button names come back through PopUpCloseHandle, which frees the slot before acting.
 * The recommended-app popup needs its icon first: showTuijianApp starts a download into the static
 * ExistImageArr registry and returns, and a later call shows the popup once the name is recorded.
 * OnInit must run before any handler that touches Control.
 */
using UnityEngine;
using System.Collections;

public class PageInterface : AdapteInterface {
	public UHttp UHttp_link;
	private UHttp DownLoadHttp;
	public Popup PopUp_link;
	private Popup PopupObj;
	protected bool init;
	protected string PageName = "PageInterface";
	/// <summary>
	/// Minimum gap between rate prompts, in the units returned by publicMethods.GetTimes; static,
	/// so every page shares it.
	/// </summary>
	public static int PopRateTime = 10000;
	public static int PopTuiTime = 10000;
	[HideInInspector]
	public GameControl Control;
	[HideInInspector]
	public int PAGE_INDEX;
	
	/// <summary>
	/// Names of recommended-app icons already downloaded; static, so a download made on one page
	/// serves all pages.
	/// </summary>
	public static ArrayList ExistImageArr = new ArrayList();
	
	/// <summary>
	/// Name of the icon being fetched, read back by DownLoadCompletedHandle; this is why only one
	/// download may run at once.
	/// </summary>
	public static string CurDownloadIconName = string.Empty;
	
	public void OnInit(GameControl game,int PAGE_INDEX) {
		
		Control = game;
		this.PAGE_INDEX = PAGE_INDEX;
	}
	/// <summary>
	/// Applies the stored GameData.music flag to the music player; this and SoundSelectHandle need
	/// Control set by OnInit.
	/// </summary>
	public void MusicSelectHandle() {
		
		if (GameData.music) {
			Control.Music.UnMute();
		} else {
			Control.Music.Mute();
		}
	}
	
	public void SoundSelectHandle() {
		if (GameData.sound) {
			Control.Sound.UnMute();
		} else {
			Control.Sound.Mute();
		}
	}
	
	public void FeedBackHandle () {
		Control.Sound.PlaySound(GameConfig.ButtonClip, 0.3f, 0);
		// The platform interface is cast to the concrete type matching GameData.Platform; other
		// platforms do nothing.
		if(GameData.Platform==GameConfig.ANDROID){
			(GameData.GameInterface as AndroidInterface).ShowFeedBack();
		}
		else if(GameData.Platform==GameConfig.IPHONE){
			(GameData.GameInterface as IphoneInterface).ShowFeedBack();
		}
	}
	public void FaceBookHandle(){
		Control.Sound.PlaySound(GameConfig.ButtonClip, 0.3f, 0);
		if(GameData.Platform==GameConfig.ANDROID){
			(GameData.GameInterface as AndroidInterface).ShowFaceBook();
		}
		else if(GameData.Platform==GameConfig.IPHONE){
			(GameData.GameInterface as IphoneInterface).ShowFaceBook();
		}
	}
	
	/// <summary>
	/// Time gate for the rate prompt, false with no network. It saves the current time whenever it
	/// returns true, so calling it uses up the window, and callers check it last. Example: last
	/// 5000, now 14000; the gap of 9000 is under 10000, so it returns false and saves nothing.
	/// </summary>
	public bool EnablePopRate() {
		if (GameData.NetAvailable==0) {
			return false;
		}
		int LastPopRateTimes=GameData.ReadIntPrefs("LastPopRateTimes",0);
		int NowTimes=publicMethods.GetTimes();
		if(NowTimes-LastPopRateTimes>=PopRateTime){
			GameData.SaveIntPrefs("LastPopRateTimes", NowTimes);
			return true;
		}
		
		return false;
	}
	
	public void ShowPopUpRate(bool Show) {
		if(GameData.Platform!=GameConfig.IPHONE){
			return;
		}
		if(PopupObj!=null){
			return;
		}
		// Unless forced, the prompt shows with a chance of tuijian_Rate in ten: with tuijian_Rate
		// 3, only rolls 0, 1 and 2 out of 0..9 pass.
		if(!Show){
			int roll=Random.Range(0,10);
			if(roll>=GameData.tuijian_Rate){
				return;
			}
		}
		// Skipped when no rate app id is configured or the app is already marked rated.
		if (GameData.RateAppId.Equals(string.Empty) || GameData.Rated==1) {
			
			return;
		}
		if(!EnablePopRate()){
			return;
		}
		
		PopupObj = (Popup)Instantiate(PopUp_link);
		PopupObj.transform.parent = transform;
		// Popup rows in display order; the button names set here match the branches of
		// PopUpCloseHandle.
		ArrayList poparr = new ArrayList();
		poppara p = new poppara();
		p.type = 0;
		p.title_id = 0;
		poparr.Add(p);
		poppara p1 = new poppara();
		p1.type = 1;
		p1.title_id = 0;
		poparr.Add(p1);
		poppara p2 = new poppara();
		p2.type = 2;
		p2.title_id = 0;
		p2.ButtonName = "like";
		poparr.Add(p2);
		poppara p3 = new poppara();
		p3.type = 2;
		p3.title_id = 1;
		p3.ButtonName = "nolike";
		poparr.Add(p3);
		poppara p4 = new poppara();
		p4.type = 3;
		p4.title_id = 2;
		p4.ButtonName = "close";
		poparr.Add(p4);
		
		PopupObj.Game = this;
		PopupObj.init(poparr);
		
	}
	public void ShowThanksPop() {
		if(PopupObj!=null){
			return;
		}
		PopupObj = (Popup)Instantiate(PopUp_link);
		PopupObj.transform.parent = transform;
		ArrayList poparr = new ArrayList();
		poppara p = new poppara();
		p.type = 0;
		p.title_id = 0;
		poparr.Add(p);
		poppara p1 = new poppara();
		p1.type = 1;
		p1.title_id = 1;
		poparr.Add(p1);
		poppara p4 = new poppara();
		p4.type = 3;
		p4.title_id = 2;
		p4.ButtonName = "close";
		poparr.Add(p4);
		
		PopupObj.Game = this;
		PopupObj.init(poparr);
	}
	
	public void viewTuijianApp() {
		// Marks this app id as viewed, so enableTuijian returns false for it from now on.
		GameData.SaveIntPrefs(GameData.tujian_appId+"_tui", 1);
		if (GameData.Platform == GameConfig.IPHONE) {
			(GameData.GameInterface as IphoneInterface).OpenAppleAppPage(GameData.tujian_appId);
		} else {
			(GameData.GameInterface as AndroidInterface).OpenGooglePlay(GameData.tujian_appId);

		}
	}
	
	/// <summary>
	/// The slot is cleared before branching so that ShowThanksPop, which refuses while PopupObj is
	/// set, can open the follow-up popup. Both answers mark the app rated in GameData and
	/// PlayerPrefs, so ShowPopUpRate stops asking. The iPhone cast under like relies on the rate
	/// popup being shown only on iPhone.
	/// </summary>
	public void PopUpCloseHandle(string ButtonName) {
		
		PopupObj.Dispose();
		PopupObj = null;
		if (ButtonName.Equals("like")) {
			GameData.Rated = 1;
			PlayerPrefs.SetInt("Rated", 1);
			(GameData.GameInterface as IphoneInterface).OpenRatePage();
		} else if (ButtonName.Equals("nolike")) {
			GameData.Rated = 1;
			PlayerPrefs.SetInt("Rated", 1);
			ShowThanksPop();
		} else if (ButtonName.Equals("view")) {
			viewTuijianApp();
		} else if (ButtonName.Equals("close")) {
		}
	}
	
	
	/// <summary>
	/// Needs both an icon name and an app id, and the app must not yet have been viewed.
	/// </summary>
	public bool enableTuijian() {
		if (GameData.tujian_icon.Equals(string.Empty)||GameData.tujian_appId.Equals(string.Empty)) {
			return false;
		}
		if (GameData.ReadIntPrefs(GameData.tujian_appId+"_tui", 0)==1) {
			return false;
		}
		return true;
	}
	/// <summary>
	/// Same time gate as EnablePopRate, which also uses up the window, keyed on LastPopTuiTimes and
	/// PopTuiTime.
	/// </summary>
	public bool EnablePopTui() {
		if (GameData.NetAvailable==0) {
			return false;
		}
		int LastPopTuiTimes=GameData.ReadIntPrefs("LastPopTuiTimes",0);
		int NowTimes=publicMethods.GetTimes();
		if(NowTimes-LastPopTuiTimes>=PopTuiTime){
			GameData.SaveIntPrefs("LastPopTuiTimes", NowTimes);
			return true;
		}
		
		return false;
	}
	/// <summary>
	/// Linear search with ordinal string equality; returns false on an empty registry.
	/// </summary>
	public bool CheckExistImage(string IconName) {
		
		int count=ExistImageArr.Count;
		if(count>0){
			for(int i=0;i<count;i++){
				if(((string)ExistImageArr[i]).Equals(IconName)){
					return true;
				}
			}
		}
		return false;
	}
	
	public void DownLoadTuijianIcon(string IconName){
		// While a request is in flight, a new name is dropped rather than queued.
		if(DownLoadHttp==null){
			CurDownloadIconName=IconName;
			DownLoadHttp = (UHttp)Instantiate(UHttp_link);
			DownLoadHttp.transform.parent=transform;
			DownLoadHttp.addEventListener(UHttp.EVENT_HTTP_LOCDCOMPLTE, DownLoadCompletedHandle);
			DownLoadHttp.addEventListener(UHttp.EVENT_HTTP_ERROR, DownloadErrorHandle);
			DownLoadHttp.Read(IconName+".png", UHttp.image, true, false, GameData.ServerHost + GameData.image_Path);
		}
	}	
	/// <summary>
	/// Records the icon once, then releases the downloader so a later request can start.
	/// </summary>
	public void DownLoadCompletedHandle(){
		if(!CheckExistImage(CurDownloadIconName)){
			ExistImageArr.Add (CurDownloadIconName);
		}
		CurDownloadIconName=null;
		DownLoadHttp.Dispose();
		DownLoadHttp=null;
	}
	/// <summary>
	/// On error the name is not recorded, so the next showTuijianApp call retries the download.
	/// </summary>
	public void DownloadErrorHandle(){
		DownLoadHttp.Dispose();
		DownLoadHttp=null;
	}
	
	public void showTuijianApp(bool Show) {
		
		if(!enableTuijian()){
			return;
		}
		
		// The first call only starts the icon download; the popup can appear on a later call,
		// after the icon is recorded.
		if(!CheckExistImage (GameData.tujian_icon)){
			DownLoadTuijianIcon(GameData.tujian_icon);
			return;
		}
		
		if(GameData.IsDebug){
			print("showTuijianApp============"+GameData.RateAppId+"===="+GameData.Rated+"==="+GameData.tuijian_Rate);
		}
		if(PopupObj!=null){
			return;
		}
		// Same one-in-ten roll as the rate prompt; the time gate comes after it, so a failed roll
		// does not use up the window.
		if(!Show){
			int roll=Random.Range(0,10);
			if(roll>=GameData.tuijian_Rate){
				return;
			}
		}
		if(!EnablePopTui()){
			return;
		}
		PopupObj = (Popup)Instantiate(PopUp_link);
		PopupObj.transform.parent = transform;
		ArrayList poparr = new ArrayList();
		poppara p = new poppara();
		p.type = 0;
		p.title_id = 2;
		poparr.Add(p);
		
		poppara p1 = new poppara();
		p1.type = 4;
		poparr.Add(p1);	
		
		poppara p2 = new poppara();
		p2.type = 2;
		p2.title_id = 3;
		p2.ButtonName = "view";
		poparr.Add(p2);
		
		poppara p3 = new poppara();
		p3.type = 3;
		p3.title_id = 2;
		p3.ButtonName = "close";
		poparr.Add(p3);
		
		PopupObj.Game = this;
		PopupObj.init(poparr);
		
	}
	
	
	/// <summary>
	/// Clears the controller reference before destroying this page's game object.
	/// </summary>
	public void Dispose() {
		Control = null;
		Destroy(gameObject);
	}
}
