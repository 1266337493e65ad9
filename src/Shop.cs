/*
 * Shop window offering earnGems for trying an app. Its two buttons play the click sound and send
 * "app" or "close" to the page.
 */
using UnityEngine;
using System.Collections;

public class Shop : WindowsBase
{
	public GameFonts Fonts_link;
	public GameObject TxtContent;
	public GameButton AppButton;
	public GameButton CloseButton;
	
	public void init()
	{
		AddTxt(Fonts_link, TxtContent, "font1", "Play a Game for 15s@Get " + GameConfig.earnGems + " Gems Free!", 17f);
		AddTxt(Fonts_link, AppButton.gameObject, "font1", "Free Gems", 17f);
		
		AppButton.addEventListener(Event.EVENT_MOUSE_UP, AppHandle);
		CloseButton.addEventListener(Event.EVENT_MOUSE_UP, CloseHandle);
		
		init(true, string.Empty);
	}
	
	public void AppHandle()
	{
		Game.Control.Sound.PlaySound(GameConfig.ButtonClip, 1, 0);
		// Sent by message, so the page needs a CloseShopWin(string) method, or Unity logs an
		// error.
		Game.SendMessage("CloseShopWin", "app");
	}
	
	public void CloseHandle()
	{
		Game.Control.Sound.PlaySound(GameConfig.ButtonClip, 1, 0);
		Game.SendMessage("CloseShopWin", "close");
	}
}
