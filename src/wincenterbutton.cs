/*
 * Centre popup button: init places a copy of the chosen title prefab and sends ButtonName to
 * Popup_Root.DoButtonHandle on mouse-up.
 */
using UnityEngine;
using System.Collections;
public class wincenterbutton : MonoBehaviour 
{
	[HideInInspector]
	public Popup Popup_Root;
	public GameObject[] title;
	public GameButton ButtonBG;
	private string ButtonName;
	[HideInInspector]
	public int height = 35;
	
	public void init(Hashtable para)
	{
		ButtonName = (string)para["ButtonName"];
		int title_id = (int)para["title_id"];
		GameObject titleObj = (GameObject)Instantiate( title[title_id] );
		titleObj.transform.parent = transform;
		// With height 35 the title drops 35/200 = 0.175 units.
		titleObj.transform.position = new Vector3(transform.position.x + 1.1f , transform.position.y - height / 200f , transform.position.z);
		
		
		ButtonBG.addEventListener(Event.EVENT_MOUSE_UP, ButtonHandle);
	}
	
	void ButtonHandle()
	{
		// Popup_Root has to be set before the first click.
		Popup_Root.DoButtonHandle (ButtonName);
	}
	
	
	public void Dispose () {
		Popup_Root = null;
		Destroy(gameObject);
	}
}
