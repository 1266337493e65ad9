/*
 * Turns pointer input on this object into dispatched events, with press feedback chosen by
 * Anim_type. Type 0 lowers the SpriteRenderer alpha to PressAlpha, and type 1 slides the object
 * 0.1 units down with iTween and back on release. While the object is pressed and LookDraging is
 * set, drag positions go out as world-space DEvent values. With onceClick, release disables the
 * collider until the object is re-enabled or, with ButtonWait, until ButtonWaitTime seconds pass.
 */
using UnityEngine;

public class GameButton : EventDispatcher {
	public bool LookDraging = false;
	public bool onceClick = false;
	public float PressAlpha = 0.95f;
	public bool ButtonWait = false;
	public float ButtonWaitTime = 1f;
	private SpriteRenderer sr;
	private bool Draging = false;
	///////////////////////////////////
	//动画特效类型
	public int Anim_type = 0;
	//////////////////////////
	private float source_y;
	void Start () {
		sr = GetComponent<SpriteRenderer>();
		
	}
	
	void OnMouseDown(){
		////////////
		if(Anim_type == 0){
			
			if(sr != null){
				sr.color = new Color(1,1,1,PressAlpha);
			}
		}else if(Anim_type == 1){
			source_y = transform.position.y;
			iTween.MoveTo(this.gameObject,iTween.Hash( "y",source_y-0.1f, "time",0.2f));
		}
		///////////////
		Draging = true;
	}
	
	public void SetDrag(bool value){
		Draging = value;
	}
	
	void OnMouseDrag(){
		if(!LookDraging || !Draging){return;}
	    Vector3 MPos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,0));
		DEvent dragEvent = new DEvent(MPos.x,MPos.y);
		dispatch(DEvent.EVENT_MOUSE_DRAGING,dragEvent);
	}
	
	/// <summary>
	/// Unity calls OnMouseUp even when the pointer is released outside the collider, so
	/// EVENT_MOUSE_UP follows every press.
	/// </summary>
	void OnMouseUp(){
		////////////
		if(Anim_type == 0){
			if(sr != null){
				sr.color = new Color(1,1,1,1);
			}
		}else if(Anim_type == 1){
			iTween.MoveTo(this.gameObject,iTween.Hash( "y",source_y,"time",0.2f));
		}
		///////////////
		Draging = false;
		dispatch(Event.EVENT_MOUSE_UP);
		if(onceClick && this.gameObject.activeSelf){////*游戏中出现同时触发
		  // The 2D collider is preferred; otherwise a 3D Collider is expected on the object.
		  if(this.gameObject.GetComponent<Collider2D>()){
			    this.gameObject.GetComponent<Collider2D>().enabled = false;
			}else{
				this.gameObject.GetComponent<Collider>().enabled = false;
			}
			if(ButtonWait){
				StartCoroutine("Enable");
			}
		}
	}
	
	void OnEnable(){
		if(onceClick){
			if(this.gameObject.GetComponent<Collider2D>()){
			    this.gameObject.GetComponent<Collider2D>().enabled = true;
			}else{
				this.gameObject.GetComponent<Collider>().enabled = true;
			}
		}
	}
	
	System.Collections.IEnumerator Enable(){
		yield return new WaitForSeconds(ButtonWaitTime);
		if(this.gameObject.GetComponent<Collider2D>()){
			    this.gameObject.GetComponent<Collider2D>().enabled = true;
			}else{
				this.gameObject.GetComponent<Collider>().enabled = true;
			}
	}
	
	void OnDestroy(){
		this.StopCoroutine("Enable");
	}
}
