/*
 * Wraps a Fonts renderer: Init creates a Fonts instance as a child at this object's x and y and
 * passes the text and settings on.
 */
using UnityEngine;
using System.Collections;

public class GameFonts : MonoBehaviour {
	//init val
	public Fonts font_link;
	private Fonts fontObject;
	//Para:offX,offY,fontWidth,rowWidth,rowHeight,sortLayer,sortID
	//Para create fontWidth,rowWidth,rowHeight,offX,offY
	//Para create sortName is layer name and id in the layer
	public void Init(string fontName, string content, Hashtable Para) {
		fontObject = Instantiate(font_link)as Fonts;
		fontObject.transform.parent = transform;
		fontObject.transform.position = new Vector3(transform.position.x,transform.position.y,0);
		fontObject.Init(fontName,content,Para);
	}
	
	//get force Width
	public float GetFontWidth() {
		return fontObject.FontWidth;
	}
}
