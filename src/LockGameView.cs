/*
 * Builds a lock window with two labels made from a font prefab: a message in the content area and
 * a caption on the button, both on the LockPage sorting layer. WindowsIn attaches the button
 * handler, which opens a web page for GameData.packId.
 */
using System.Collections;
using UnityEngine;


public class LockGameView : WindowsBase {
	public GameFonts Fonts_link;
	public GameObject TxtTitle;
	public GameObject TxtContent;
	public GameButton GooglePlayButton;

	public void init()
	{
		GameFonts Font=(GameFonts)Instantiate(Fonts_link);
		
		// Each label takes its anchor's position at z 0 and is parented to it so they move
		// together.
		Font.transform.position=new Vector3(TxtContent.transform.position.x,TxtContent.transform.position.y,0);
		Font.transform.parent=TxtContent.transform;
		
		Hashtable PmA=new Hashtable();
		PmA.Add("offY", -10f);
		PmA.Add("fontWidth", 14f);
		PmA.Add("sortLayer", "LockPage");
		// Both labels share sort order 3 on the same layer.
		PmA.Add("sortId", 3);         
		PmA.Add("align", Fonts.alignLeft);
		Font.Init("font1","The Game had be Decompile!@Please Download from Google Play",PmA);
		
		GameFonts Font2=(GameFonts)Instantiate(Fonts_link);
		
		Font2.transform.position=new Vector3(GooglePlayButton.transform.position.x,GooglePlayButton.transform.position.y,0);
		Font2.transform.parent=GooglePlayButton.transform;
		
		Hashtable PmA2=new Hashtable();
		PmA2.Add("offY", -10f);
		PmA2.Add("fontWidth", 14f);
		PmA2.Add("sortLayer", "LockPage");
		PmA2.Add("sortId", 3);
		PmA2.Add("align", Fonts.alignCenter);
		Font2.Init("font1","Goople Play",PmA2);

		
		init(true,string.Empty);
	}

	protected void WindowsIn()
	{
		GooglePlayButton.addEventListener(Event.EVENT_MOUSE_UP,GotoGoogleHandle);
	}
	
	public void GotoGoogleHandle()
	{
		GameData.OpenWebUrl(GameData.packId);
	}
}
