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
	//Para:offX,offY,fontWidth,rowWidth,rowHeight,sortLayer,sortId
	//Para create fontWidth,rowWidth,rowHeight,offX,offY
	//Para create sortLayer is layer name and sortId the id in the layer
	public void Init(string fontName, string content, Hashtable Para) {
		fontObject = Instantiate(font_link)as Fonts;
		fontObject.transform.parent = transform;
		fontObject.transform.position = new Vector3(transform.position.x,transform.position.y,0);
		fontObject.Init(fontName,content,Para);
	}
	
	//get font Width
	public float GetFontWidth() {
		return fontObject.FontWidth;
	}
}
