/*
 * Pause window with a title and Resume and Menu buttons. Each button plays the click sound and
 * reports "resume" or "menu" to the page's ClosePaused.
 */
using UnityEngine;
using System.Collections;

public class PausedWin : WindowsBase
{
	public GameFonts Fonts_link;
	public GameObject TxtTitle;
	public GameButton ResumeButton;
	public GameButton MenuButton;
	
	public void init(int level)
	{
		AddTxt(Fonts_link, TxtTitle, "font2", "Level " + level + " Paused", 24f);
		AddTxt(Fonts_link, ResumeButton.gameObject, "font1", "Resume", 17f);
		AddTxt(Fonts_link, MenuButton.gameObject, "font1", "Menu", 17f);
		
		ResumeButton.addEventListener(Event.EVENT_MOUSE_UP, ResumeHandle);
		MenuButton.addEventListener(Event.EVENT_MOUSE_UP, MenuHandle);
		
		// Lists the window as open and scales it in.
		init(true, string.Empty);
	}
	
	public void ResumeHandle()
	{
		Game.Control.Sound.PlaySound(GameConfig.ButtonClip, 1, 0);
		(Game as MainPage).ClosePaused("resume");
	}
	
	public void MenuHandle()
	{
		Game.Control.Sound.PlaySound(GameConfig.ButtonClip, 1, 0);
		(Game as MainPage).ClosePaused("menu");
	}
}
