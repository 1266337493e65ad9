/*
 * Counts a displayed score up toward a larger total in steps on a timed tick, then sends a
 * callback message. init and reInit reset the pending amount to zero. Change adds to the pending
 * amount, picks the tick interval and step size from how much is pending, and starts ScoreAddScore
 * ticking either at once or after a coroutine delay. Each tick moves score by addStep until
 * nothing is pending, then stops ticking and notifies CallbackTarget.
 */
using System.Collections;
using UnityEngine;

public class ChangeTweenNum : NumEffect
{
	private int AddScore ;
	
	public ChangeTweenNum()
	{
		Name = "ChangeTweenNum";
	}
	
	public void reInit(int initScore)
	{
		this.reInit();
		this.score = initScore;
		
		this.AddScore = 0;
		this.addStep = 5;
		this.ShowScore();
	}
	
	
	private string Callback;
	
	private GameObject CallbackTarget;
	
	public void init(GameScoreScript Target,int tScore,Hashtable Value)
	{
		base.init(Target,tScore,Value);
		this.Callback = (string)Value["Callback"];
		this.CallbackTarget =(GameObject)Value["CallbackTarget"];
		
		this.AddScore = 0;
		this.ShowScore();
	}
	
	
	/// <summary>
	/// Points added per tick, which Change raises to a minimum for larger pending amounts.
	/// </summary>
	private int addStep = 5;//!any=过度速度
	
	private float delay = 0;
	
	public void Change(Hashtable Value)
	{
		base.Change(Value);
		
		var add = (int)Value["Score"];
		this.addStep = (int)Value["add"];
		if(addStep == 0)
		{
			this.addStep = 5;
		}
		this.AddScore += add;
		var dt = 0.01f;
		// Example: 50 pending gives 0.02s ticks and a step of at least 15, so 15, 15, 15, 5. A
		// pending amount from 100 to 150 matches no branch and keeps 0.01s with the given step.
		if(AddScore < 30 )
		{
			dt = 0.2f;
		}else if(AddScore < 100 )
		{
			dt = 0.02f;
			if(addStep < 15)
			{
				addStep = 15;
			}
		}else if(AddScore > 1000 )
		{
			if(addStep < 60)
			{
				addStep = 60;
			}
		}else  if(AddScore > 150 )
		{
			if(addStep < 30)
			{
				addStep = 30;
			}
		}
		
		DalayTime = dt;
		
		this.RemoveEnterFrame();
		
		
		
		// When Value has no "delay" key, delay keeps the value from an earlier call.
		if(Value.Contains("delay"))
		{
			this.delay = (float)Value["delay"];
		}
		
		if(delay>0){
			this.StopCoroutine("DelayDoHandle");
			this.StartCoroutine("DelayDoHandle");
		}else{
			this.onEnterFrame("ScoreAddScore",null);
		}
	}
	
	IEnumerator DelayDoHandle() {
		yield return new WaitForSeconds(delay);
		
		this.onEnterFrame("ScoreAddScore",null);
		
	}
	
	
	
	
	
	public void ScoreAddScore()
	{
		
		if(this.AddScore >0)
		{
			if(AddScore - addStep>= 0)
			{
				this.score = score + addStep;
				this.AddScore = AddScore - addStep;
				
				
			}else{
				this.score = score + AddScore;
				AddScore = 0;
			}
			
			this.ShowScore();
		}else{
			
			// This branch runs one tick after the last increment, so the callback fires after the
			// final score has been shown.
			this.RemoveEnterFrame();

			this.AddScore = 0;
			
			if(Callback != null && CallbackTarget != null)
			{
				CallbackTarget.SendMessage(Callback);
			}
			
			
		}
	}
	
	public void Dispose()
	{	
		this.StopCoroutine("DelayDoHandle");
		
		this.Callback = null;
		this.CallbackTarget = null;
		
		Destroy (this.gameObject);
	}
}
