/*
 * Shows a "No More Link" text window that hides itself one second after entering, then calls
 * MainPage's onDisorder and destroys its own GameObject.
 */
using UnityEngine;
using System.Collections;

public class NoMoreLink :WindowsBase
{

	
	public GameObject NoMoreTxt;
	public GameFonts Fonts_link;

	public NoMoreLink():base()
	{
		
	}
	
	public void init(){
		// The label is parented to NoMoreTxt, so it moves and is destroyed with it.
		GameFonts label =(GameFonts)GameFonts.Instantiate(Fonts_link);

		label.transform.position = new Vector3(NoMoreTxt.transform.position.x,NoMoreTxt.transform.position.y,0);
		label.transform.parent = NoMoreTxt.transform;
		Hashtable Props = new Hashtable();
		Props.Add("offY",-10f);
		Props.Add("fontWidth",28f);
		Props.Add("sortLayer","win");
		Props.Add("sortId",20);
		Props.Add("align",Fonts.alignCenter);
		label.Init("font2","No More Link",Props);

		init(true, string.Empty);
	}
	
	protected void WindowsIn(){
		StartCoroutine( HideWindsoHandle() );
	}
	
	private IEnumerator HideWindsoHandle(){
		
		// Keeps the message visible for one second before hiding.
		yield return       new WaitForSeconds(1);
		
		Hide("test");
	}
	
	protected void WindowsOut(string Type){

		((MainPage)Game).onDisorder();

		Dispose();
	}

	
	public void Dispose(){
		base.Dispose();
		Destroy(this.gameObject);
	}


}
