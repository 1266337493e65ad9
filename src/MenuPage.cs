/*
 * Main menu page. Start hides the social buttons when InAdShow is 0, shows crossed marks for muted
 * sound or music, repositions the layout and attaches a text label to each of the four main
 * buttons. OnInit, run once, wires the button handlers and either grants a sign-in gem bonus while
 * GameData.LogSign is unset or offers a rating prompt or app suggestion; it then shows the
 * floating ad. The handlers play the click sound, then toggle a setting or move to the level,
 * help, leaderboard or more-games screens.
 */
using UnityEngine;
using System.Collections;

public class MenuPage : PageInterface
{
	public GameFonts Fonts_link;
	public GameButton PlayButton;
	public GameButton MoreButton;
	public GameButton HelpButton;
	public GameButton RankButton;
	public GameButton FaceBookBtn;
	public GameButton FeedBackBtn;
	
	public GameButton SoundBtn;
	public GameObject SoundX;
	
	public GameButton MusicBtn;
	public GameObject MusicX;
	
	public GameObject Icon;
	
	public MenuPage()
	{
	}
	
	private void Start()
	{
		// Debug builds force InAdShow to 1, so the feedback and social buttons stay visible.
		if (GameData.IsDebug) {
			GameData.InAdShow = 1;
		}
		if(GameData.InAdShow == 0){
			FeedBackBtn.gameObject.SetActive(false);
			FaceBookBtn.gameObject.SetActive(false);
		}
		// Each X overlay shows when its setting is off.
		SoundX.SetActive(!GameData.sound);
		MusicX.SetActive(!GameData.music);
		Adaptation();
			Hashtable htable;
			GameFonts label;
		
			// Each label is placed on its button and parented to it, so it moves with the button.
			label = Instantiate(Fonts_link) as GameFonts;
			label.transform.position = new Vector3(PlayButton.transform.position.x,PlayButton.transform.position.y,0f);
			label.transform.parent = PlayButton.transform;
			htable = new Hashtable();
			htable.Add("offY",-10f);
			htable.Add("fontWidth", 17f);
			htable.Add("sortLayer", "GroundLayer");
			htable.Add("sortId", 2);
			htable.Add("align", Fonts.alignCenter);
	
			label.Init("font1","Start",htable);
		
			label = Instantiate(Fonts_link) as GameFonts;
			label.transform.position = new Vector3(MoreButton.transform.position.x,MoreButton.transform.position.y,0f);
			label.transform.parent = MoreButton.transform;
			htable = new Hashtable();
			htable.Add("offY",-10f);
			htable.Add("fontWidth", 17f);
			htable.Add("sortLayer", "GroundLayer");
			htable.Add("sortId", 2);
			htable.Add("align", Fonts.alignCenter);
			label.Init("font1","more game",htable);
		
			label = Instantiate(Fonts_link) as GameFonts;
			label.transform.position = new Vector3(HelpButton.transform.position.x,HelpButton.transform.position.y,0f);
			label.transform.parent = HelpButton.transform;
			htable = new Hashtable();
			htable.Add("offY",-10f);
			htable.Add("fontWidth", 17f);
			htable.Add("sortLayer", "GroundLayer");
			htable.Add("sortId", 2);
			htable.Add("align", Fonts.alignCenter);
			label.Init("font1","Help",htable);
		
			label = Instantiate(Fonts_link) as GameFonts;
			label.transform.position = new Vector3(RankButton.transform.position.x,RankButton.transform.position.y,0f);
			label.transform.parent = RankButton.transform;
			htable = new Hashtable();
			htable.Add("offY",-10f);
			htable.Add("fontWidth", 17f);
			htable.Add("sortLayer", "GroundLayer");
			htable.Add("sortId", 2);
			htable.Add("align", Fonts.alignCenter);
			label.Init("font1","Ranking",htable);
	}
	
	public void Adaptation()
	{
		base.Adaptation();
		if(GameData.InAdShow == 0){
			FeedBackBtn.gameObject.SetActive(false);
		}
		// Moves the icon by half of clip_height and each main button by five quarters of it.
		MoveBy(Icon.transform,0,ScreenAdaptation.clip_height / 2);
		
		MoveBy(PlayButton.transform,0,ScreenAdaptation.clip_height * 5 / 4);
		MoveBy(MoreButton.transform,0,ScreenAdaptation.clip_height * 5 / 4);
		MoveBy(HelpButton.transform,0,ScreenAdaptation.clip_height * 5 / 4);
		MoveBy(RankButton.transform,0,ScreenAdaptation.clip_height * 5 / 4);
	}
	
	public void OnInit(GameControl game,int PAGE_INDEX,Hashtable Para)
	{
		if(!init)
		{
			PageName = "MenuPage";
			
			init = true;
			
			base.OnInit(game,PAGE_INDEX);
			
			PlayButton.addEventListener(Event.EVENT_MOUSE_UP, PlayHandle);
			MoreButton.addEventListener(Event.EVENT_MOUSE_UP, MoreHandle);
			HelpButton.addEventListener(Event.EVENT_MOUSE_UP, HelpHandle);
			RankButton.addEventListener(Event.EVENT_MOUSE_UP, RankHandle);
			FeedBackBtn.addEventListener(Event.EVENT_MOUSE_UP, FeedBackHandle);
			FaceBookBtn.addEventListener(Event.EVENT_MOUSE_UP, FaceBookHandle);
		
			SoundBtn.addEventListener(Event.EVENT_MOUSE_UP, SoundBtnHandle);
			MusicBtn.addEventListener(Event.EVENT_MOUSE_UP, MusicBtnHandle);
			bool isSign = false;
			// While LogSign is unset, SIGNINGEMNUM gems are added and saved, LogSign is set and
			// the sign-in window is shown.
			if(!GameData.LogSign)
			{
				isSign = true;
				GameConfig.GEMNUM += GameConfig.SIGNINGEMNUM;
				GameData.SaveGemNum (true);
			}
			
			
			if(isSign)
			{
				GameData.LogSign = true;
				GameData.ShowWindows("Sign In","Today'is First Login,Got " + GameConfig.SIGNINGEMNUM + " Gems!!");
			}
			else{
				// Random.Range on ints returns 0 to 9, so the rating prompt and the app suggestion
				// each show half the time.
				int rnd = Random.Range(0,10);
				if(rnd < 5){
					ShowPopUpRate(false);
				}
				else
				{
					showTuijianApp(false);
				}
			}
			Control.FlowAdsObject.ShowFlowAds(70, 60);
			
		}
	}
	
	public void SoundBtnHandle()
	{
		Control.Sound.PlaySound(GameConfig.ButtonClip, 1, 0);
		// Flips the stored setting, updates its X overlay and lets the base page apply it.
		GameData.sound = !GameData.sound;
		SoundX.SetActive(!GameData.sound);

		SoundSelectHandle();
	}
	
	public void MusicBtnHandle()
	{
		Control.Sound.PlaySound(GameConfig.ButtonClip, 1, 0);
		GameData.music = !GameData.music;
		MusicX.SetActive(!GameData.music);
		MusicSelectHandle();
	}
	
	public void RankHandle()
	{
		Control.Sound.PlaySound(GameConfig.ButtonClip, 1, 0);

		GameData.ShowLeaderBoard();
	}
	
	public void MoreHandle()
	{
		Control.Sound.PlaySound(GameConfig.ButtonClip, 1, 0);

		GameData.ShowMoreGame();
	}
	
	public void PlayHandle()
	{
		Control.Sound.PlaySound(GameConfig.ButtonClip, 1, 0);
		Control.GoToPage(GameControl.LEVEL_INDEX, null);
	}
	
	public void HelpHandle()
	{
		Control.Sound.PlaySound(GameConfig.ButtonClip, 1, 0);

		Control.GoToPage(GameControl.HELP_INDEX, null);
	}
	
	public void Dispose()
	{
		
		PlayButton.removeEventListener(Event.EVENT_MOUSE_UP, PlayHandle);
		
		base.Dispose();
		Destroy(base.gameObject);
	}
}
