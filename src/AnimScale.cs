/*
 * Pulses the object's x/y scale through four timed phases: it grows by ScaleBig and returns over
 * ToBigTime each, then shrinks by ScaleSmall and returns over ToSmallTime each. UpdateAnim reads
 * AnimDirect as the phase and interpolates linearly on the time since phaseStartTime. A phase ends
 * once that time passes its length; AnimDirect then advances modulo 4 and phaseStartTime is
 * zeroed, so the next tick restarts the clock. After phase 3, a non-looping run stops and restores
 * the original scale.
 */
using UnityEngine;

 using LitJson;
 using System.Collections;

public class AnimScale:BaseAnim{
	private float Source_Loc_Scale;
	private float ScaleBig = 0.05f;
	private float ScaleSmall = 0.22f;
	
	private float ToBigTime = 0.2f;
	private float ToSmallTime = 0.5f;
	public AnimScale(){
	}
	public void Init(Hashtable Para){
		if(isInit){return;}
		base.Init(Para);
		SetFrameTime(0.008f);
		// Only x is sampled, and the pulse writes the same value to x and y.
		Source_Loc_Scale = transform.localScale.x;
		/////////////////////////
		if(Para["ScaleBig"] != null){
			ScaleBig = (float)Para["ScaleBig"];
		}
		if(Para["ScaleSmall"] != null){
			ScaleSmall = (float)Para["ScaleSmall"];
		}
		if(Para["ToBigTime"] != null){
			ToBigTime = (float)Para["ToBigTime"];
		}
		if(Para["ToSmallTime"] != null){
			ToSmallTime = (float)Para["ToSmallTime"];
		}
		////////////////////////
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
				// Clearing AnimDelay makes the delay apply only once per Init, and zeroing
				// phaseStartTime lets phase 0 start timing on the next tick.
				AnimDelay = 0;
				phaseStartTime = 0;
			}
			return;
		}
		/////////////////////////////////

		switch (AnimDirect){
		case 0:
			if(use_time > ToBigTime){
				AnimDirect++;
				AnimDirect = AnimDirect%4;
				phaseStartTime = 0;
			}else{
				// Progress runs from 0 to 1. With the defaults and a source scale of 1, the scale
				// goes from 1 to 1.05 here and back, then to 0.78 and back, and one cycle lasts
				// 0.2+0.2+0.5+0.5 = 1.4 seconds.
				float add_scale = use_time/ToBigTime;
				 transform.localScale = new Vector3(Source_Loc_Scale+ScaleBig*add_scale, Source_Loc_Scale+ScaleBig*add_scale, 0);
			}
			break;
		case 1:
			if(use_time > ToBigTime){
				AnimDirect++;
				AnimDirect = AnimDirect%4;
				phaseStartTime = 0;
			}else{
				float add_scale = use_time/ToBigTime;
				 transform.localScale = new Vector3(Source_Loc_Scale+ScaleBig-(ScaleBig*add_scale), Source_Loc_Scale+ScaleBig-(ScaleBig*add_scale), 0);
			}
			break;
		case 2:
			if(use_time > ToSmallTime){
				AnimDirect++;
				AnimDirect = AnimDirect%4;
				phaseStartTime = 0;
			}else{
				float add_scale = use_time/ToSmallTime;
				 transform.localScale = new Vector3(Source_Loc_Scale-(ScaleSmall*add_scale), Source_Loc_Scale-(ScaleSmall*add_scale), 0);
			}
			break;
		case 3:
			if(use_time > ToSmallTime){
				AnimDirect++;
				AnimDirect = AnimDirect%4;
				phaseStartTime = 0;
				if(!isLoop){StopAnim();}
			}else{
                float add_scale = use_time / ToSmallTime;
				transform.localScale = new Vector3(Source_Loc_Scale - ScaleSmall + (ScaleSmall * add_scale), Source_Loc_Scale - ScaleSmall + (ScaleSmall * add_scale), 0);
			}
			break;
		}

	}
	
	//////////////////////
	protected void StopAnim(){
		// Reached both at the end of a non-looping cycle and when RunAnim restarts a running
		// pulse.
		transform.localScale = new Vector3(Source_Loc_Scale, Source_Loc_Scale, 1);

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
