/*
 * Init places a new GameFonts copy at TxtLock's x and y (z 0) under TxtLock. It writes a centered
 * "Locked" in font2 on GroundLayer, sort order 5.
 */
using UnityEngine;
using System.Collections;

public class LevelLock : MonoBehaviour
{
	public GameFonts Fonts_link;
	public GameObject TxtLock;
	
	public void Init()
	{
		GameFonts tf = Instantiate(Fonts_link) as GameFonts;
		tf.transform.position = new Vector3(TxtLock.transform.position.x, TxtLock.transform.position.y, 0);
		tf.transform.parent = TxtLock.transform;
		Hashtable para = new Hashtable();
		para.Add("offY", -10f);
		para.Add("fontWidth", 28f);
		para.Add("sortLayer", "GroundLayer");
		para.Add("sortId", 5);
		para.Add("align", Fonts.alignCenter);
		tf.Init("font2", "Locked", para);
	}
}
