/*
 * Base for score animations: it keeps the target display and a score, and ShowScore writes that
 * score into the target. Change and reInit(int) do nothing here.
 */
using UnityEngine;
using System.Collections;

public class NumEffect : Sprite {
	protected GameScoreScript Target;
	public string Name = "NumEffect";
	protected int score;
	public void reInit() {
		score = 0;
	}
	public void init(GameScoreScript Target,int score,Hashtable Value) {
		this.Target = Target;
		this.score = score;
	}
	
	public void Change(Hashtable Value ) {
		
	}

    public void reInit(int initScore)
    {

    }
	
	public void ShowScore() {
		Target.setNumber(score);
	}
}
