/*
 * Builds a short text tip that closes itself. init renders the text with GameFonts, sizes a
 * three-piece frame around it and starts the window through WindowsBase. WindowsIn waits 1.3 s
 * before hiding, and WindowsOut disposes the tip and its timer.
 */
using UnityEngine;
using System.Collections;

public class TextTip : WindowsBase {
	public GameFonts Fonts_link;
	public GameObject leftObj;
	public GameObject centerObj;
	public GameObject rightObj;
	public GameObject Text;
	public IntervalTimer hideTime;
	private IntervalTimer DismissTimer;
	private float center_width = 10;
	private float left_width = 25;
	private float right_width = 25;

	//init value	
	//Para create
	public void init(string fontName, string txtstr,Hashtable Para) {
		if(DismissTimer == null) {
			DismissTimer = Instantiate(hideTime)as IntervalTimer;
			DismissTimer.transform.parent = transform;
			DismissTimer.name = "Timer_" + IntervalTimer.ID;
			DismissTimer.ClearInterval();
		}
		
		GameFonts label = Instantiate(Fonts_link)as GameFonts;
		label.transform.position = new Vector3(Text.transform.position.x,Text.transform.position.y,0);
		label.transform.parent = Text.transform;
		label.Init(fontName, txtstr,Para);
		float width = label.GetFontWidth();
		// The centre piece is 10 pixels wide, so text 200 pixels wide scales it by 20.
		centerObj.transform.localScale = new Vector3(width/center_width,1,1);
        //移动左右两端的距离
		leftObj.transform.position = new Vector3(leftObj.transform.position.x - (width/2/100) - left_width/2/100 ,leftObj.transform.position.y,0);
		rightObj.transform.position = new Vector3(rightObj.transform.position.x + (width/2/100) + right_width/2/100,rightObj.transform.position.y,0);
		
		init(true,string.Empty);
	}
	
	protected void  WindowsIn() {
		DismissTimer.ClearInterval();
		DismissTimer.StartIntervalOneTime("WaitDissComplete",null,gameObject,1.3f,0);//显示时停顿时间
	}
	
	public void WaitDissComplete() {
		DismissTimer.ClearInterval();
		Hide(string.Empty);
	}
	
	protected void  WindowsOut(string Type) {
		Dispose();
	}

	public void Dispose() {
		DismissTimer.Dispose();
		base.Dispose();
		Destroy(gameObject);
	}
}
