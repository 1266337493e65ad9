/*
 * Bobs the object along local y in four timed phases while keeping its current local x. It moves
 * up by UpDis and back over UpTime each, then down by DownDis and back over DownTime each.
 * AnimDirect picks the phase, progress is elapsed time divided by the phase length, and a zeroed
 * phaseStartTime restarts the clock on the next tick. With RanPos set to 1, each looped cycle
 * draws new distances around the configured ones.
 */
using UnityEngine;

 using System;
 using LitJson;
 using System.Collections;

public class AnimUpDown:BaseAnim{
	private float Source_Loc_Y;
	private int   RanPos;
	private float CenterPaused;
	private float UpDis = 0.08f;
	private float DownDis = 0.08f;
	private float UpTime = 0.8f;
	private float DownTime = 0.8f;
	///////
	private float S_UpDis;
	private float S_DownDis;
	
	public AnimUpDown(){
	}
	public void Init(Hashtable Para){
		if(isInit){return;}
		base.Init(Para);
		SetFrameTime(0.008f);
		Source_Loc_Y = transform.localPosition.y;

		///////////////////////////////
		if(Para.ContainsKey("CenterPaused")){
			CenterPaused = (float)Para["CenterPaused"];
		}
		if(Para.ContainsKey("RanPos")){
			RanPos = (int)Para["RanPos"];
		}
		if(Para.ContainsKey("UpDis")){
			UpDis = (float)Para["UpDis"];
		}
		if(Para.ContainsKey("DownDis")){
			DownDis = (float)Para["DownDis"];
		}
		if(Para.ContainsKey("UpTime")){
			UpTime = (float)Para["UpTime"];
		}
		if(Para.ContainsKey("DownTime")){
			DownTime = (float)Para["DownTime"];
		}
		/////
		if(RanPos == 1){
			// The configured distances are kept as the base for randomizing, because UpDis and
			// DownDis get overwritten after each cycle.
			S_UpDis = UpDis;
			S_DownDis = DownDis;
		}
		//////////
		if(autoStart){
			RunAnim();
		}
	}
	/////////////////////////////////////
	/////////////////////////////////////
	public void RunAnim(bool restart=true){
		if(!isInit){Init(new Hashtable());}
		if(isRunAnim){
			if(!restart){return;}
			StopAnim();
		}
		isRunAnim = true;
		phaseStartTime = Time.time;
		onEnterFrame("UpdateAnim", null);
	}
	//////////////////////////////////////
	protected void UpdateAnim(){
		if(phaseStartTime == 0){phaseStartTime = Time.time; return;}
		float use_time = Time.time-phaseStartTime;
		/////////////////////////////////
		if(AnimDelay > 0){
			if(use_time > AnimDelay){
				AnimDelay = 0;
				phaseStartTime = 0;
			}
			return;
		}
		/////////////////////////////////
		switch (AnimDirect){
		case 0:
			if(use_time > UpTime){
				AnimDirect++;
				AnimDirect = AnimDirect%4;
				phaseStartTime = 0;
			}else{
				float add_y = use_time/UpTime;
				 transform.localPosition = new Vector3(transform.localPosition.x,Source_Loc_Y+(UpDis*add_y), 0);
			}
			break;
		case 1:
			if(use_time > UpTime){
				AnimDirect++;
				AnimDirect = AnimDirect%4;
				phaseStartTime = 0;
			}else{
				float add_y = use_time/UpTime;
				 transform.localPosition = new Vector3(transform.localPosition.x,Source_Loc_Y+UpDis-(UpDis*add_y), 0);
			}
			break;
		case 2:
			if(use_time > DownTime){
				AnimDirect++;
				AnimDirect = AnimDirect%4;
				phaseStartTime = 0;
			}else{
				float add_y = use_time/DownTime;
				 transform.localPosition = new Vector3(transform.localPosition.x,Source_Loc_Y-(DownDis*add_y), 0);
			}
			break;
		case 3:
			if(use_time > DownTime){
				AnimDirect++;
				AnimDirect = AnimDirect%4;
				phaseStartTime = 0;
				if(!isLoop){StopAnim();}else{ 
				// Snapping back to the source height clears whatever offset the last partial step
				// of phase 3 left before the next cycle starts.
				transform.localPosition = new Vector3(transform.localPosition.x,Source_Loc_Y, 0);
				if(RanPos == 1){
				// Random.Range on floats includes both ends, so the default 0.08 becomes a value
				// from 0.04 to 0.12. Each draw starts from the saved base, so the values do not
				// drift.
				UpDis = S_UpDis+UnityEngine.Random.Range(-S_UpDis/2,S_UpDis/2);
				DownDis = S_DownDis+UnityEngine.Random.Range(-S_DownDis/2,S_DownDis/2);
				}
				}
			}else{
				float add_y = use_time/DownTime;
				 transform.localPosition = new Vector3(transform.localPosition.x,Source_Loc_Y-DownDis+(DownDis*add_y), 0);
			}
			break;
		}
	}
	
	//////////////////////
	protected void StopAnim(){
		transform.localPosition = new Vector3(transform.localPosition.x,Source_Loc_Y, 0);
		RemoveEnterFrame();
		isRunAnim = false;
		AnimDirect = 0;
		phaseStartTime = 0;
	}
	
	//////////////////////
	protected void PauseAnim(){
		
	}
	protected void ResumeAnim(){
		
	}
	//////////////////////
	public void Dispose(){
		RemoveEnterFrame();
		base.Dispose();
		base.Dispose();
	}
}
