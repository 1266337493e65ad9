/*
 * Shows a short "New Record" banner: init plays the high-score sound, attaches a centred label to
 * recordTxt and opens the window through the base class. When the window comes in, a coroutine
 * waits 1.5 seconds and hides it, and on going out it asks the owning MainPage to close it.
 */
using UnityEngine;
using System.Collections;

public class newRecordWin : WindowsBase
{
	public GameFonts Fonts_link;
	
	public GameObject recordTxt;
	
	public newRecordWin()
	{
	}
	
	public void init()
	{
		Game.Control.Sound.PlaySound(GameConfig.newhighsClip, 1, 0);
		var label = Instantiate(Fonts_link) as GameFonts;
		label.transform.position = new Vector3(recordTxt.transform.position.x,recordTxt.transform.position.y,0);
		label.transform.parent = recordTxt.transform;
		Hashtable htable = new Hashtable();
		htable.Add("offY",-10f);
		htable.Add("fontWidth",26f);
		htable.Add("sortLayer", "win");
		htable.Add("sortId",11);
		htable.Add("align", Fonts.alignCenter);

		label.Init("font2","New  Record",htable);
		
		init(true,"");
	}
	
	override protected void WindowsIn()
	{
		StartCoroutine(HideWindsoHandle());
	}
	
	IEnumerator HideWindsoHandle()
	{
		yield return new WaitForSeconds(1.5f);
		Hide("test");
	}
	
	override protected void WindowsOut(string Type)
	{
		(Game as MainPage).closeNewRecord();
	}
	
	public void Dispose()
	{
		base.Dispose();
		Destroy(base.gameObject);
	}
}
