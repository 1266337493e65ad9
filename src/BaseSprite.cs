/*
 * Gives a MonoBehaviour Flash-style x, y, rotation, alpha, visible and scale properties plus one
 * timed callback. x and y are cached and converted through CoordinateSystem, so the cache follows
 * the transform only after ReSetPostion. onEnterFrame stores one method name and an optional
 * table, which Update sends through SendMessage whenever DalayTime has passed, until
 * RemoveEnterFrame or Dispose runs.
 */
using System;
using System.Collections;
using UnityEngine;
public class BaseSprite : MonoBehaviour {  
	////////////退出循环//////////
	private bool 	Runing = false;
	////////// 更新间隔 /////////////////
	protected  float 	DalayTime = 0.018f;
	/////////// 时间计数器 /////////////
	private float		LastTime = 0;
	/////////// 加入循环方法名//////////
	private string 		UpdateHandle;
	////////////方法参数////////////////
	private	Hashtable	UpdatePara;
	////////////是否为暂停状态///////////
	protected bool 		PauseRuning = false;
	//////////////////////
	private float _x;
	public float rotation{
		get{return _rotation;}
		set{
			_rotation = value;
			SetFlashRotation();
		}
	}
	private float _rotation;

	/////设置水平位置
	public float x{
		get{return _x;}
		set{
			_x = value;
			SetFlashPostion(_x,_y);
		}
	}
	/////////设置垂直位置
	private float _y;
	public float y{
		get{return _y;}
		set{
			_y = value;
			SetFlashPostion(_x,_y);
		}
	}
	public void ReSetPostion(){
		_x = CoordinateSystem.UnityXToFlashX(transform.position.x*100);
		_y = CoordinateSystem.UnityYToFlashY(transform.position.y*100);
	}
	///////////////////////////////////
	/////透明度
	 private float _alpha = 1;
	public float alpha{
		get{return _alpha;}
		set{
			_alpha = value;
			alphaTo(this.gameObject,_alpha);
		}
	}
	///////////是否显示
	public bool visible{
		get{
			if(_alpha > 0){return true;}
			else{return false;}
		}
		set{
			if(value){
				if(_alpha != 1){
					// Showing or hiding restores alpha 1 or 0. The collider is disabled only when
					// alpha was not already 0, so setting alpha to 0 first leaves the collider
					// enabled.
					alpha = 1;
				}
				if(this.gameObject.collider2D != null){
					this.gameObject.collider2D.enabled = true;
				}
			}else{
				if(_alpha != 0){
					alpha = 0;
					if(this.gameObject.collider2D != null){
					this.gameObject.collider2D.enabled = false;
				}
				}
			}
		}
	}
	
	//////////////////////////////////
	public float scale{
		get{return transform.localScale.x;}
		set{
			transform.localScale = new Vector3(value,value,value);
		}
	}
	///////////////////////////////////////
	//////////设置游戏坐标
	public void SetPostion(float x,float y){
		 transform.position = new Vector3(CoordinateSystem.getRealPos(x),CoordinateSystem.getRealPos(y),0);
	}
	public void SetLocalPostion(float x,float y){
		transform.localPosition = new Vector3(CoordinateSystem.getRealPos(x),CoordinateSystem.getRealPos(y),0);
	}
	//////////设置flash坐标
	public void SetFlashPostion(float x,float y){
		  _x = x;
		  _y = y;
		 SetPostion(CoordinateSystem.FlashXToUnityX(x),CoordinateSystem.FlashYToUnityY(y));
	}
	//////////设置fash角度
	public void SetFlashRotation(){
		if (!Single.IsNaN(_rotation))
		{
			// The angle is negated, so a rotation of 90 gives an eulerAngles z of -90; a NaN value
			// is logged and not applied.
			transform.eulerAngles = new Vector3(0, 0, -_rotation);
		}
		else
		{
			print("is Nan============" + _rotation);
		}
	}
	//////////////
	///////设置透明度
	private void 	alphaTo(GameObject target,float a){
		// Children are recoloured before the target itself. The colour is white with the new
		// alpha, which replaces any RGB tint on that material.
		foreach(Transform child in target.transform){
			alphaTo(child.gameObject,a);
		}
        if (target.renderer)
        {
            if (target.gameObject.renderer.materials.Length > 0)
            {
                target.gameObject.renderer.materials[0].color = new Color(1, 1, 1, a);
            }
            else
            {
                target.gameObject.renderer.material.color = new Color(1, 1, 1, a);
            }
        }
	}
  //游戏循环体  
    void Update() {
    	if(Runing && !PauseRuning){
    		DoEnterEvent();
    	}
    }  
    private void DoEnterEvent(){
    	// A zero LastTime, as set by onEnterFrame, starts the clock here, so the first call comes
    	// one interval later. With DalayTime 0.008 at 60 frames per second, the handler runs once
    	// each frame.
    	if(LastTime == 0){
    		LastTime = Time.time;
    	}
    	float CurrenTime = Time.time;
		if((CurrenTime-LastTime) >= DalayTime){
			LastTime = CurrenTime;
			/////////////////	
			if(UpdatePara != null && UpdatePara.Contains("target")){
				(UpdatePara["target"] as PageInterface).SendMessage(UpdateHandle,UpdatePara);
			}else{
				gameObject.SendMessage(UpdateHandle,UpdatePara);
			}
		}
    }
    
    public void onEnterFrame(string updateHandle,Hashtable updatePara){
		// Registering again replaces the previous handler, since only one name and table are held.
		LastTime = 0;
    	UpdateHandle = updateHandle;
    	UpdatePara = updatePara;
    	Runing = true;
    }
    public void RemoveEnterFrame(){
    	Runing = false;
		UpdateHandle = null;
		UpdatePara = null;
    }
    public bool isRunning(){
        return Runing;
    }
    public void Dispose(){
    	RemoveEnterFrame();
		Destroy(gameObject);
    }
}
