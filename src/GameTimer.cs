/*
 * Runs a countdown from Update. Every delay seconds of unpaused time it takes delay off the time
 * left and refreshes the display. At zero it stops and calls ShowGameOver once. Pausing shifts the
 * tick schedule so that the paused span is never charged.
 */
using UnityEngine;
using System.Collections;

public class GameTimer : MonoBehaviour
{
	public GameScoreScript TimeNum;
	
	[HideInInspector]
	public MainPage Game;
	
	private float leftTime;
	private float totalTime;
	private float maxTime;
	private float delay;
	private float lastTime;
	private float pauseTime;
	private bool running;
	private bool paused;
	
	public void init()
	{
		TimeNum.init();
	}
	
	public void start(float time,int delayTime,float max)
	{
		totalTime = time;
		leftTime = time;
		maxTime = max;
		// delayTime is in milliseconds: 1000 gives one tick per second, and each tick takes one
		// second off.
		delay = delayTime / 1000f;
		lastTime = Time.time;
		paused = false;
		running = true;
		TimeNum.setNumber(getLefTime());
	}
	
	void Update()
	{
		if(running && !paused && Time.time - lastTime >= delay){
			// Stepping lastTime by delay, rather than to now, keeps ticks on schedule; at most one
			// tick runs per frame.
			lastTime += delay;
			subTime(delay);
		}
	}
	
	public void pause()
	{
		if(!paused){
			paused = true;
			pauseTime = Time.time;
		}
	}
	
	public void unPause()
	{
		if(paused){
			paused = false;
			// Pushes the schedule forward by the paused span, so a 3 s pause costs no time.
			lastTime += Time.time - pauseTime;
		}
	}
	
	public void addTime(float t)
	{
		leftTime = Mathf.Min(leftTime + t, maxTime);
		TimeNum.setNumber(getLefTime());
	}
	
	public void subTime(float t)
	{
		leftTime = Mathf.Max(leftTime - t, 0);
		TimeNum.setNumber(getLefTime());
		// running stays false afterwards, so ShowGameOver is not called a second time.
		if(leftTime <= 0 && running){
			running = false;
			Game.ShowGameOver("time up");
		}
	}
	
	public int getLefTime()
	{
		// Rounds up, so 0.2 s left shows as 1.
		return Mathf.CeilToInt(leftTime);
	}
	
	public int getStarNum()
	{
		// With 60 s total, 30 or more left gives 3 stars, 15 to under 30 gives 2, and less gives
		// 1.
		if(leftTime >= totalTime / 2){
			return 3;
		}
		if(leftTime >= totalTime / 4){
			return 2;
		}
		return 1;
	}
}
