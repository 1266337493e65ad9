/*
 * Serves as the base of every popup window. init lists the window as open and shows it, either
 * with a scale-in tween or by calling WindowsIn at once. Hide reverses this and passes its Type to
 * WindowsOut, and Dispose takes the window off the list. Contain looks a window up by Id, and
 * AddTxt puts centered text on the win layer.
 */
using UnityEngine;
using System.Collections;

public class WindowsBase : Sprite
{
	public static int TipWindowId = 1;
	/// <summary>
	/// Shared by every window for the app's lifetime; a window stays listed until its Dispose runs.
	/// </summary>
	private static ArrayList OpenWindows = new ArrayList();
	
	[HideInInspector]
	public PageInterface Game;
	[HideInInspector]
	public int Id;
	
	private bool Tween;
	
	public static bool Contain(int id)
	{
		for(int i = 0; i < OpenWindows.Count; i++)
		{
			WindowsBase win = OpenWindows[i] as WindowsBase;
			// Unity reports a destroyed window as null, so one destroyed without Dispose is
			// skipped.
			if(win != null && win.Id == id)
			{
				return true;
			}
		}
		return false;
	}
	
	//Tween: scale the window in, then WindowsIn; WindowsIn/WindowsOut go by message so a subclass's own (override or not) runs
	public void init(bool Tween, string Type)
	{
		this.Tween = Tween;
		// Calling init twice lists the window twice, and Dispose removes one entry.
		OpenWindows.Add(this);
		if(Tween)
		{
			// Starts at half size and grows back to its set scale over 0.3 s.
			iTween.ScaleFrom(gameObject, iTween.Hash("scale", new Vector3(0.5f, 0.5f, 1f), "time", 0.3f, "oncomplete", "WindowsIn"));
		}
		else
		{
			SendMessage("WindowsIn");
		}
	}
	
	public void Hide(string Type)
	{
		if(Tween)
		{
			// Shrinks to half size over 0.2 s, then passes Type on to WindowsOut.
			iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(0.5f, 0.5f, 1f), "time", 0.2f, "oncomplete", "WindowsOut", "oncompleteparams", Type));
		}
		else
		{
			SendMessage("WindowsOut", Type);
		}
	}
	
	virtual protected void WindowsIn()
	{
	}
	
	virtual protected void WindowsOut(string Type)
	{
	}
	
	protected void AddTxt(GameFonts Fonts_link, GameObject Anchor, string fontName, string txtstr, float fontWidth)
	{
		GameFonts tf = Instantiate(Fonts_link) as GameFonts;
		tf.transform.position = new Vector3(Anchor.transform.position.x, Anchor.transform.position.y, 0);
		tf.transform.parent = Anchor.transform;
		Hashtable para = new Hashtable();
		para.Add("offY", -10f);
		para.Add("fontWidth", fontWidth);
		para.Add("sortLayer", "win");
		para.Add("sortId", 22);
		para.Add("align", Fonts.alignCenter);
		tf.Init(fontName, txtstr, para);
	}
	
	public void Dispose()
	{
		OpenWindows.Remove(this);
		base.Dispose();
	}
}
