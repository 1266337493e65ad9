/*
 * Places one message prefab, chosen by title_id, as a child of this popup's top area.
 */
using UnityEngine;
using System.Collections;
public class wintopMess : MonoBehaviour 
{
	
	public GameObject[] message;
	[HideInInspector]
	public int height = 40;
	
	public void init(Hashtable para)
	{
		int title_id = (int)para["title_id"];
		GameObject titleObj = (GameObject)Instantiate( message[title_id] );
		titleObj.transform.parent = transform;
		// height/3 is integer division: 40/3 = 13, then 13/200f*4 = 0.26 units down.
		titleObj.transform.position = new Vector3(transform.position.x + 1.1f , transform.position.y - height/3/200f*4f , transform.position.z);
	}
	
	public void Dispose()
	{
		Destroy(gameObject);
	}
	
	
	
	
}
