/*
 * Places one title prefab, chosen by title_id, as a child of this popup's top strip.
 */
using UnityEngine;
using System.Collections;
public class wintop : MonoBehaviour 
{
	public GameObject[] title;
	[HideInInspector]
	public int height = 42;
	
	public void init(Hashtable para)
	{
		int title_id = (int)para["title_id"];
		GameObject titleObj = (GameObject)Instantiate( title[title_id] );
		titleObj.transform.parent = transform;
		// height/3 is integer division: 42/3 = 14, then 14/200f*4 = 0.28 units down.
		titleObj.transform.position = new Vector3(transform.position.x + 1.1f , transform.position.y - height/3/200f*4f , transform.position.z);
	}
	
	public void Dispose()
	{
		Destroy(gameObject);
	}
	
	
	
	
}
