/*
 * Shows a new score at once, then pulses the whole display: its scale grows from 1 to 1.5 over 0.3
 * s and returns to 1 over another 0.3 s.
 */
using UnityEngine;
using System.Collections;

public class SaleTweenNum : NumEffect {
	
	private float phaseStartTime = 0;
	private float phaseDuration = 0.3f;
	private bool DoBack = false;
	
	public SaleTweenNum() {
		Name="SaleTweenNum";
		DalayTime = 0.01f;
	}
	
	public void reInit() {
		base.reInit();
	}
	
	public void init(GameScoreScript Target,int tScore,Hashtable Value) {
		base.init(Target, tScore,Value);
	}
	
	//Value parameter:
	//				Score
	public void Change(Hashtable Value) {
		score = (int)Value["Score"];
		
		ShowScore();
		// Stopping the running update first lets a new change restart the pulse from scale 1.
		RemoveEnterFrame();
		DoBack = false;
		phaseStartTime = 0f;
		onEnterFrame("UpdateTween",null);		
	}
	
	public void UpdateTween() {
		// 0 marks a phase that hasn't started yet; its start time is taken on its first frame, and
		// this holds for the return phase too.
		if(phaseStartTime == 0) {
			phaseStartTime = Time.time;
		}
		float elapsed = Time.time - phaseStartTime;
		if(elapsed < phaseDuration) {
			float s = 1;
			if(!DoBack) {
				s = 1 + linear(0,0.5f,elapsed/phaseDuration);
			}else {
				s = 1 + linear(0.5f,0,elapsed/phaseDuration);
			}
			Target.transform.localScale = new Vector3(s,s,s);
		}else{
			if(!DoBack) {
				phaseStartTime = 0;
				DoBack = true;
			}else {
				Target.transform.localScale = new Vector3(1, 1, 1);
				RemoveEnterFrame();
			}
		}
	}
	
	private float linear(float start,float end,float value) {
		return Mathf.Lerp(start, end, value);
	}
}
