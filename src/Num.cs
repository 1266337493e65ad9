/*
 * One digit slot. init instantiates ten glyph children for 0 to 9 from the Britannic or Yahoo
 * prefab set, chosen by type name. A digit is shown by moving its glyph onto this object while the
 * other glyphs stay parked away. currentNum is the index of the shown glyph, and visible tells
 * GameScoreScript whether the slot shows anything.
 */
using UnityEngine;
using System.Collections;

public class Num : MonoBehaviour {

	public GameObject[] Britannic;

	public GameObject[] Yahoo;

	private string NumName;
	private int currentNum = 0;
	private bool show = false;
	private ArrayList NumberArray;
    [HideInInspector]
    public bool visible = false;
	// Use this for initialization
	void Start () {
		
	}
	
	public void init(string type,bool show,float size,string sortName,int sortid){
		// show makes the slot start out showing 0, and return to 0 after Reset; otherwise all ten
		// glyphs start hidden.
		this.show = show;
		NumName = type;
		for (int i=0; i<10; i++) {
			if(NumberArray == null)	NumberArray = new ArrayList();
			GameObject col = Instantiate(getQuoteObj(i),new Vector3(transform.position.x,transform.position.y,0), Quaternion.identity) as GameObject;
			col.transform.parent = transform;
			col.transform.localScale = new Vector3(size, size, 0);
			if(!sortName.Equals(string.Empty)) {
				col.renderer.sortingLayerName = sortName;
				col.renderer.sortingOrder=sortid;	
			}
			NumberArray.Add(col);
			if(currentNum != i || !show)
				setNumGone(col);
            else
            {
                visible = true;
            }
		}
		
	}

    public void Reset()
    {
        currentNum = 0;
        visible = false;
        for (int i = 0; i < 10; i++)
        {
            GameObject col = NumberArray[i] as GameObject;
            if (currentNum != i || !show)
                setNumGone(col);
            else
            {
                visible = true;
                setNumShow(col);
            }
        }
    }
	
	
	
	private void setNumGone(GameObject tmp) {
		// Hiding moves the glyph to world y 1000 instead of deactivating it.
		tmp.transform.position = new Vector3(transform.position.x,1000,transform.position.z);
	}
	
	private void setNumShow(GameObject tmp) {
		tmp.transform.position = transform.position;
	}
	
	public void setNum(int tmp) {
		// -1 hides the slot and falls back to index 0.
		if(tmp==-1){
			visible = false;
			setNumGone(NumberArray[currentNum] as GameObject);
			currentNum = 0;
		}else if(visible = true && currentNum != tmp) {
			setNumGone(NumberArray[currentNum]  as GameObject);
			currentNum = tmp;
			setNumShow(NumberArray[currentNum] as GameObject);
		}
		else{
			visible = true;
			currentNum = tmp;
			setNumShow(NumberArray[currentNum] as GameObject);
		}
	}
	
	
	/// <summary>
	/// Names other than the two sets return null.
	/// </summary>
	private GameObject getQuoteObj(int index) {
		if(NumName.Equals("Britannic")) {
			return Britannic[index];
		}else if(NumName.Equals("Yahoo")) {
			return Yahoo[index];
		}
		return null;
	}
}
