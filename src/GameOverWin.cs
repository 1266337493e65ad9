/*
 * Shows the game-over window: it writes the title, the level line and the OK label, then scales
 * in. On OK it plays the button sound and passes "ok" to the page's CloseGameOverHandle.
 */
using UnityEngine;
using System.Collections;

public class GameOverWin : WindowsBase
{
	public GameFonts Fonts_link;
	public GameObject TxtTitle;
	public GameObject TxtLevel;
	public GameButton OkButton;
	
	public void Init(int level, string TitleName, int LevelNum)
	{
		AddTxt(Fonts_link, TxtTitle, "font2", TitleName, 28f);
		AddTxt(Fonts_link, TxtLevel, "font1", "Level " + level, 17f);
		AddTxt(Fonts_link, OkButton.gameObject, "font1", "OK", 17f);
		
		OkButton.addEventListener(Event.EVENT_MOUSE_UP, OkHandle);
		
		init(true, string.Empty);
	}
	
	public void OkHandle()
	{
		Game.Control.Sound.PlaySound(GameConfig.ButtonClip, 1, 0);
		(Game as MainPage).CloseGameOverHandle("ok");
	}
}
