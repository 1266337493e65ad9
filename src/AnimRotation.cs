/*
 * Spins the object around z by a fixed step on every UpdateAnim tick, with an optional one-time
 * start delay and looping. Init reads the step and the direction, then RunAnim registers
 * UpdateAnim by name with onEnterFrame, and StopAnim calls RemoveEnterFrame and puts back the
 * starting angle. The counter Current_Rotation_z is stored with the direction sign folded in and
 * is multiplied by that sign again when applied, so the first frame shows the original angle.
 */
using UnityEngine;

 using LitJson;
 using System.Collections;

public class AnimRotation:BaseAnim{
	private float Source_Rotation_z,Current_Rotation_z,Add_Rotation_z = 1;
	////是否反转
	private bool ReverseRotation = true;
	////反转系数
	private int ReverseValue = -1;
	public AnimRotation(){
	}
	public void Init(Hashtable Para){
		if(isInit){return;}
		base.Init(Para);
		SetFrameTime(0.008f);
		Source_Rotation_z = Current_Rotation_z = transform.eulerAngles.z;
		//////////////////////////////////////////
		if(Para["Add_Rotation_z"] != null){
			// The value is unboxed as int, so the Hashtable entry must hold a boxed int even
			// though the field is a float.
			Add_Rotation_z = (int)Para["Add_Rotation_z"];
		}
		if(Para["ReverseRotation"] != null){
			ReverseRotation = (bool)Para["ReverseRotation"];
		}
		/////////////////////////////////////////
		if(ReverseRotation){       //// 反转
			ReverseValue = 1;
		}else{
			ReverseValue = -1;
		}
		// Example: a start angle of 30 with ReverseRotation false gives ReverseValue -1 and a
		// stored -30; the applied angle is -1 * -30 = 30, and each step then lowers it.
		Source_Rotation_z = Current_Rotation_z = ReverseValue*Source_Rotation_z;

		////////////////////////////////////////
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
		//////
		if(AnimDelay > 0){
			if(use_time > AnimDelay){
				AnimDelay = 0;
				phaseStartTime = 0;
			}
			return;
		}
		/////////////////////////////////
		Current_Rotation_z += Add_Rotation_z;
		transform.eulerAngles = new Vector3(0,0,(ReverseValue*Current_Rotation_z));
		if(Current_Rotation_z >= 360){
			if(!isLoop){StopAnim();}
			else{
				Current_Rotation_z = 0;
			}
		}
	}
	//////////////////////
	public void StopAnim(){
		transform.eulerAngles = new Vector3(0,0,(ReverseValue*Source_Rotation_z));
		Current_Rotation_z = 0;
		RemoveEnterFrame();
		isRunAnim = false;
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
