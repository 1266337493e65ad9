/*
 * Builds a popup from a list of poppara rows stacked downward from this object's position. Each
 * row's prefab is instantiated, parented here and placed at the current rowY, and then rowY drops
 * by that row's height. Button rows get this popup as their root and take their ButtonName as
 * object name. DoButtonHandle passes such a name on to the page's PopUpCloseHandle.
 */
using UnityEngine;
using System.Collections;

public class Popup : WindowsBase
{
	public wintop wintop_link;
	public wintopMess wintopMess_link;
	public wincenterbutton wincenterbutton_link;
	public winButtomButton winButtomButton_link;
	public GameObject TuiIcon_link;
	private int IconHeight = 100;
	/// <summary>
	/// Top of the next row, in world units.
	/// </summary>
	private float rowY;
	
	//rows from the top (this object's position), by type: 0 title, 1 message, 2 center button, 3 bottom button, 4 recommended app icon; button rows named after their button
	public void init(ArrayList PopArr)
	{
		rowY = transform.position.y;
		// Entries whose type is not 0 to 4 add no row.
		for(int i = 0; i < PopArr.Count; i++)
		{
			poppara p = PopArr[i] as poppara;
			Hashtable para = new Hashtable();
			para.Add("title_id", p.title_id);
			para.Add("ButtonName", p.ButtonName);
			if(p.type == 0)
			{
				wintop top = Instantiate(wintop_link) as wintop;
				AddRow(top.gameObject, top.height);
				top.init(para);
			}
			else if(p.type == 1)
			{
				wintopMess mess = Instantiate(wintopMess_link) as wintopMess;
				AddRow(mess.gameObject, mess.height);
				mess.init(para);
			}
			else if(p.type == 2)
			{
				wincenterbutton cb = Instantiate(wincenterbutton_link) as wincenterbutton;
				AddRow(cb.gameObject, cb.height);
				cb.Popup_Root = this;
				cb.name = p.ButtonName;
				cb.init(para);
			}
			else if(p.type == 3)
			{
				winButtomButton bb = Instantiate(winButtomButton_link) as winButtomButton;
				AddRow(bb.gameObject, bb.height);
				bb.Popup_Root = this;
				bb.name = p.ButtonName;
				bb.init(para);
			}
			else if(p.type == 4)
			{
				GameObject icon = Instantiate(TuiIcon_link) as GameObject;
				// The icon comes from the UHttp.Images cache; a file that was never cached gives a
				// null texture.
				icon.GetComponent<Renderer>().material.mainTexture = UHttp.Images[GameData.tujian_icon + ".png"] as Texture2D;
				AddRow(icon, IconHeight);
				// The icon row is 1 unit tall (100 / 100), and this moves the icon 0.5 down to its
				// middle.
				icon.transform.position = new Vector3(icon.transform.position.x, icon.transform.position.y - IconHeight / 200f, icon.transform.position.z);
			}
		}
		init(true, string.Empty);
	}
	
	private void AddRow(GameObject row, int height)
	{
		row.transform.parent = transform;
		// Only y varies between rows; x and z come from the popup.
		row.transform.position = new Vector3(transform.position.x, rowY, transform.position.z);
		// Heights are divided by 100, so a 150-high row moves the next one 1.5 units down.
		rowY -= height / 100f;
	}
	
	public void DoButtonHandle(string ButtonName)
	{
		Game.Control.Sound.PlaySound(GameConfig.ButtonClip, 1, 0);
		Game.PopUpCloseHandle(ButtonName);
	}
}
