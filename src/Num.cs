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
			GameObject glyph = Instantiate(getDigitPrefab(i),new Vector3(transform.position.x,transform.position.y,0), Quaternion.identity) as GameObject;
			glyph.transform.parent = transform;
			glyph.transform.localScale = new Vector3(size, size, 0);
			if(!sortName.Equals(string.Empty)) {
				glyph.renderer.sortingLayerName = sortName;
				glyph.renderer.sortingOrder=sortid;	
			}
			NumberArray.Add(glyph);
			if(currentNum != i || !show)
				setNumGone(glyph);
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
            GameObject glyph = NumberArray[i] as GameObject;
            if (currentNum != i || !show)
                setNumGone(glyph);
            else
            {
                visible = true;
                setNumShow(glyph);
            }
        }
    }
	
	
	
	private void setNumGone(GameObject glyph) {
		// Hiding moves the glyph to world y 1000 instead of deactivating it.
		glyph.transform.position = new Vector3(transform.position.x,1000,transform.position.z);
	}
	
	private void setNumShow(GameObject glyph) {
		glyph.transform.position = transform.position;
	}
	
	public void setNum(int digit) {
		// -1 hides the slot and falls back to index 0.
		if(digit==-1){
			visible = false;
			setNumGone(NumberArray[currentNum] as GameObject);
			currentNum = 0;
		}else if(visible = true && currentNum != digit) {
			setNumGone(NumberArray[currentNum]  as GameObject);
			currentNum = digit;
			setNumShow(NumberArray[currentNum] as GameObject);
		}
		else{
			visible = true;
			currentNum = digit;
			setNumShow(NumberArray[currentNum] as GameObject);
		}
	}
	
	
	/// <summary>
	/// Names other than the two sets return null.
	/// </summary>
	private GameObject getDigitPrefab(int index) {
		if(NumName.Equals("Britannic")) {
			return Britannic[index];
		}else if(NumName.Equals("Yahoo")) {
			return Yahoo[index];
		}
		return null;
	}
}
