/*
 * Runs a per-GameObject timer in LateUpdate that, after an optional delay, calls methods by name
 * through SendMessage. One of the three Start methods sets the mode, handlers and durations.
 * LastTime set to 0 marks "not yet started", and pausing shifts it forward by the paused span.
 * ClearInterval resets all state so the component can be started again, and Dispose also destroys
 * its GameObject.
 */
using System;
using UnityEngine;
using System.Collections;

public class IntervalTimer : MonoBehaviour 
{
	
	/// <summary>
	/// Counts how many times the constructor has run, across all instances.
	/// </summary>
	public static int ID = 0;
	
	private bool Running;
	
	private bool Pause;
	
	private float PauseStartTime;
	
	private String updateHandle;
	private GameObject updatetarget;
	private Hashtable updatePara;
	
	float timeValue;
	
	private float LastTime;
	
	/// <summary>
	/// Mode chosen by the Start methods: 1 repeats, 2 reports progress until a limit then
	/// completes, 3 fires once, 0 is cleared.
	/// </summary>
	private  float  loopType; //0:none,1:looptype,2:lertype,3:onetimetype
	
	private float DelayTime;
	
	private String completeHandle;
	private Hashtable completePara;
	
	/** 引用*/
	[HideInInspector]
	public int Ease;

	public IntervalTimer()
	{
		ID ++;
	}

	/// <summary>
	/// Ignored unless a timer is running; changes the interval or limit that later frames compare
	/// against.
	/// </summary>
	public void UpdateTimeValue(float t)
	{
		if(Running)
		{
			timeValue = t;		
		}
	}
	
	public void StartIntervalLoop(String OnUpdate,Hashtable OnUpdatePara,GameObject Target,float time,float delay)
	{
		loopType = 1 ;
		updateHandle = OnUpdate;
		updatePara = OnUpdatePara;
		updatetarget = Target ;
		timeValue = time;
		DelayTime = delay;
		
		Running = true ;
	}
	
	public void StartIntervalOneTime(String OnComplete,Hashtable OnCompletePara ,GameObject Target,float time,float delay)
	{
		loopType = 3 ;
		updateHandle = OnComplete;
		updatePara = OnCompletePara;
		updatetarget = Target ;
		timeValue = time;
		DelayTime = delay;
		
		Running = true ;
	}
	
	public void StartIntervalLoopInTimer(String OnUpdate,Hashtable OnUpdatePara,GameObject Target,String OnComplete,Hashtable OnCompletePara,float Limittime,float delay)
	{
		loopType = 2 ;
		updateHandle = OnUpdate;
		updatePara = OnUpdatePara;
		updatetarget = Target ;
		completeHandle = OnComplete;
		if(OnCompletePara == null)
			completePara = OnUpdatePara;
		else 
			completePara = OnCompletePara;
		timeValue = Limittime;
		DelayTime = delay;
		
		Running = true ;
	}
	
	void LateUpdate()
	{
		if(Running && !Pause)
		{
			// The first running frame records the start time; a zero LastTime means this has not
			// happened yet.
			if(LastTime == 0)
				LastTime = Time.time;
			
			if(DelayTime > 0)
			{
				float t = Time.time;
				// Once the delay has passed, LastTime returns to 0 so the main timing restarts
				// from the next frame.
				if(t - LastTime >= DelayTime)
				{
					DelayTime = 0;
					LastTime = 0;
				}
				return ;
			}
			
			if(loopType == 1)
			{
				float t = Time.time;
				if( t - LastTime >= timeValue)
				{
					// The next interval counts from this frame, not the due time, so lateness adds
					// up: with a 1 s interval and a frame at 1.02 s, the next call comes at 2.02 s
					// or later.
					LastTime = t ;
					
					if(updateHandle != null)
						CallBack(updateHandle,updatePara);
				}
			}
			else if(loopType == 2)
			{
				float t = Time.time;
				if( t - LastTime >= timeValue)
				{
					Running = false;
					CallBack(completeHandle,completePara);
				}
				else
				{
					// For example, with a 2 s limit and 0.5 s elapsed, the percent is 0.25; the
					// handler reads it from the "Percent" key.
					float percent = (t-LastTime)/timeValue;
					if(updatePara == null)
						updatePara = new Hashtable();
					if(updatePara.ContainsKey("Percent"))
						updatePara["Percent"] = percent;
					else 
						updatePara.Add("Percent" ,percent);
					if(updateHandle != null)
						CallBack(updateHandle,updatePara);
				}
			}
			else if(loopType == 3)
			{
				float t = Time.time; 
				if( t - LastTime >= timeValue)
				{
					Running = false;
					
					if(updateHandle != null)
							CallBack(updateHandle,updatePara);
				}
			}
		}
	}
	
	/// <summary>
	/// 暂停计时器。 
	/// </summary>
	public void PauseTimer()
	{
		if(Running && !Pause)
		{
			PauseStartTime = Time.time;
			Pause = true;			
		}
	}
	
	/// <summary>
	/// 恢复计时器。
	/// </summary>
	public void ResumeTimer()
	{
		if(Pause)
		{
			if(LastTime != 0)
				LastTime = LastTime + Time.time - PauseStartTime;
			Pause = false;
		}
	}
	
	/// <summary>
	/// 改变传给时间完成函数的参数.
	/// </summary>
	/// <param name='Key'>
	/// Key
	/// </param>
	/// <param name='Value'>
	/// Value
	/// </param>
	public void ChangeCompletePara(object Key,object Value)
	{		
		// Edits updatePara, which is also the completion table when StartIntervalLoopInTimer
		// received a null OnCompletePara.
		if(updatePara.Contains(Key))
		{
			updatePara.Remove(Key);
		}
		updatePara.Add(Key,Value);
	}
	
	public object GetCompleteParavalue(object Key)
	{	
		if(updatePara.Contains(Key))
		{
			return updatePara[Key];
		}
		return null;
	}
	
	/// <summary>
	/// 获得距离完成当前定时器的剩余时间。
	/// </summary>
	/// <returns>
	/// 为0 则没在执行定时器任务或已到时。
	/// </returns>
	public float GetOnTimeLeftTime()
	{
		if(Running)
		{
			if(LastTime == 0)
			{
				// Before the first running frame no time has elapsed, so the full duration is
				// reported.
				return timeValue ;
			}
			
			float t = Time.time;
			float left = timeValue - (t - LastTime);
			if(left <= 0)
			{
				return 0;
			}
			else 
				return left;
		}
		else 
			return 0;
	}
	
	public bool isRunning()
	{
		return Running ;
	}
	/// <summary>
	/// 完成一次循环,执行了callback。
	/// updateHandle是updateTimer 是 完成一次
	/// completeHandle是completeTimer完成全部
	/// </summary>
	/// <param name='callbackType'>
	/// updateHandle 的一个实例，myinterval.StartIntervalOneTime("DealKeyPerformance", keyparas,this.gameObject, base.LastActionTime,0);
	/// callback函数 void DealKeyPerformance(Hashtable para)
	/// </param>
	private void CallBack(string callbackType, Hashtable callbackPara)
	{
		GameObject receiver ;
		
		// With no target, messages go to this component's own GameObject.
		if(updatetarget == null)
			receiver = this.gameObject;
		else 
			receiver = updatetarget ;
		
		// The table, if any, is passed as the single argument of the called method.
		if(callbackPara != null)
			receiver.SendMessage(callbackType,callbackPara);
		else
			receiver.SendMessage(callbackType);
	}
	
	/// <summary>
	/// 清除定时动作。
	/// </summary>
	public void ClearInterval()
	{
		Ease = 0;
		
		loopType = 0;
		
		LastTime = 0;
		DelayTime = 0;
		
		Running = false;
		Pause = false;
		
		updateHandle = null;
		updatePara = null;
		updatetarget = null;
		
		completeHandle = null;
		completePara = null;
		
	}
	
	/// <summary>
	/// 销毁计时器。
	/// </summary>
	public void  Dispose()
	{
		ClearInterval();
		
		// Destroys the whole GameObject, not just this component.
		GameObject.Destroy(this.gameObject);
	}
}
