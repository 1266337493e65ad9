/*
 * Holds state for the derived animations: AnimDirect as the current phase, phaseStartTime as that
 * phase's clock (where 0 means start timing on the next tick), and AnimDelay as a one-time wait.
 * Init resets this state, marks the object initialized and applies isLoop, AnimDelay and autoStart
 * from the table, so derived Init methods call it first and read their own keys afterwards.
 */
using UnityEngine;

 using LitJson;
 using System.Collections;

public class BaseAnim:Sprite{
	/////////动画模式
	 protected int AnimDirect;
	 protected float phaseStartTime;
	 protected float AnimDelay;
	 //////////////
	private bool _isRunAnim;
	private bool _autoStart;
	public bool autoStart{
		get{return _autoStart;}
		set{_autoStart = value;}
	}
	public bool isRunAnim{
		get{return _isRunAnim;}
		set{_isRunAnim = value;}
	}
	//////////////
	private bool _isPause;
	public bool isPause{
		get{return _isPause;}
	}
	//////////////
	private bool _isLoop;
	public bool isLoop{
		get{return _isLoop;}
		set{_isLoop = value;}
	}
	////初始化设置
	protected void Init(Hashtable Para){
		AnimDirect = 0;
		phaseStartTime = 0;
		AnimDelay = 0;
		_isRunAnim = false;
		_isPause = false;
        _isLoop = false;
		////
		isInit = true;
		if(Para["isLoop"] != null){
			isLoop = (bool)Para["isLoop"];
		}
		if(Para["AnimDelay"] != null){
			AnimDelay = (float)Para["AnimDelay"];
		}
		// autoStart is not reset here, so an earlier value survives when the key is absent.
		if(Para["autoStart"] != null){
			autoStart = (bool)Para["autoStart"];
		}
	}
	////是否已经初始化设置
	private bool _isInit;
	public bool isInit{
		get{return _isInit;}
		set{_isInit = value;}
	}
	/////////////////////////////////////////////
	////设置帧执行时间
	public void SetFrameTime(float DelayTime){
		DalayTime = DelayTime;
	}
	////////////////////////////
	protected  void RunAnim(){
		
	}
	//////////////////////////////////////
	protected  void UpdateAnim(){
		
	}
	//////////////////////
	protected  void StopAnim(){
		
	}
	
	//////////////////////
	protected void PauseAnim(){
		
	}
	protected void ResumeAnim(){
		
	}
	//////////////////////
	public void Dispose(){
		base.Dispose();
	}
}
