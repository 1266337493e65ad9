/*
 * Flies a score label from a start point to an end point along a randomly bent curve, then reports
 * arrival and destroys itself. init converts both points to Flash-style coordinates, builds one
 * three-key Spline per axis and starts an IntervalTimer child. The timer calls OnMoveFonting with
 * a progress fraction over the flight time, then calls OnMoveFontComplete. The two splines and the
 * table handed to the timer are the state these calls share.
 */
using UnityEngine;
using System.Collections;

public class FlyScore_style : Sprite {
	public IntervalTimer TimerLink;
	public GameScoreScript Txt;
	private IntervalTimer movingTimer;
	private Spline spX;
	private Spline spY;
	private int Score;

	private float MaxScale = 0.8f;
	
	public void init(int score,Vector3 b_pos,Vector3 e_pos,Hashtable Para) {
		Score=score;
		Txt.init();
		Txt.setNumber(score);

		Vector3 tPos1 = b_pos;
		Vector3 tPos2 = e_pos;

		float tFlyTime = 1f;//时间
		// Table values are unboxed with a cast, so "maxTime" and "delay" must be stored as float;
		// a boxed int or double throws InvalidCastException.
		if (Para.ContainsKey("maxTime")) 	tFlyTime = (float) Para["maxTime"];
		float tFullTimeDistance = 4;
		float tAngleRange = 2;
		float delay = 0;
			
		if (Para.ContainsKey("delay"))		delay =(float)Para["delay"];

		//控制点偏移量
		float 	tCtrlX_offsetX = 1.02f;
		float	tCtrlY_offsetY = 1.04f;


		float tRanX = 0.2f;//路径随机值
		float tRanY = 0.2f;
		
		bool tChangeSize=false;
		bool tChangeAlpha=false;
		bool tChangeRotation=false;
		float tAngle = Random.Range(0,tAngleRange);

		// Straight-line distance in Unity units, and the flight time is proportional to it. With
		// maxTime 1, a distance of 2 gives 0.5 s, 1 gives 0.25 raised to 0.4, and 6 gives 1.5 cut
		// to 1.
		float tD = Mathf.Sqrt( (tPos2.x-tPos1.x) * (tPos2.x-tPos1.x) + (tPos2.y-tPos1.y) *(tPos2.y-tPos1.y));
		
		float tFlyTimer = tFlyTime * tD/tFullTimeDistance;
		
		if(tFlyTimer<0.4) 			tFlyTimer = 0.4f;
		else if(tFlyTimer>tFlyTime)	tFlyTimer = tFlyTime;
		
		float tsx_old1 = CoordinateSystem.UnityXToFlashX(tPos1.x * 100);
		float tsy_old1 = CoordinateSystem.UnityYToFlashY(tPos1.y * 100);
		
		float tsx_old2 = CoordinateSystem.UnityXToFlashX(tPos2.x * 100);
		float tsy_old2 = CoordinateSystem.UnityYToFlashY(tPos2.y * 100);
		
		// The control point lies near the start, by a random factor per axis, so it is mostly off the
		// start-end line. Start x 100 and end x 500 give 500 - 400 × (1.02 ± 0.2), anywhere from 12 to
		// 172, so each flight bends differently.
		float tsx = (tsx_old1-tsx_old2)*(tCtrlX_offsetX+Random.Range(-tRanX,tRanX))+tsx_old2;
		float tsy = (tsy_old1-tsy_old2)*(tCtrlY_offsetY+Random.Range(-tRanY,tRanY))+tsy_old2;

		spX = new Spline(tsx_old1,tsx,tsx_old2);
		spY = new Spline(tsy_old1,tsy,tsy_old2);
		
		Hashtable tValue;
		tValue = new Hashtable();
		tValue.Add("endX",tsx_old2);
		tValue.Add("endY",tsy_old2);
		// Only the end point, the angle and the effect flags travel with the timer; with all three
		// flags false here, OnMoveFonting moves the label without scaling, fading or turning it.
		tValue.Add("angle",tAngle);
		tValue.Add("c_size",tChangeSize);
		tValue.Add("c_alpha",tChangeAlpha);
		tValue.Add("c_rotation",tChangeRotation);

		// The timer is made once and reused if init runs again on the same object; ClearInterval
		// drops any interval it still carries.
		if(movingTimer ==null) {
			movingTimer = Instantiate(TimerLink) as IntervalTimer;
			movingTimer.transform.parent = transform;
			movingTimer.name = "Timer_"+IntervalTimer.ID;
			movingTimer.ClearInterval();
		}

		// The label is placed at the start before the delay so it waits there rather than at its
		// previous position.
		transform.position = new Vector3(b_pos.x, b_pos.y, 0);
		movingTimer.StartIntervalLoopInTimer("OnMoveFonting",tValue,gameObject,"OnMoveFontComplete",null,tFlyTimer,delay);
	}
	
	public void OnMoveFonting(Hashtable Para) {
		float  tPercent = (float)Para["Percent"];
		float  tAngle;
		tAngle = (float)Para["angle"];
		bool tChangeSize, tChangeAlpha, tChangeRotation;
		tChangeSize = (bool)Para["c_size"];
		tChangeAlpha = (bool)Para["c_alpha"];
		tChangeRotation = (bool)Para["c_rotation"];

		// Percent is taken as 0 to 1 progress and sampled on both splines, then converted from
		// Flash coordinates back to Unity units.
		float x = spX.getPoint(tPercent);
		float y = spY.getPoint(tPercent);

		float tUnityX = CoordinateSystem.FlashXToUnityX(x)  / 100;
		float tUnityY = CoordinateSystem.FlashYToUnityY(y) / 100;
		transform.position = new Vector3(tUnityX, tUnityY, 0);
		if(tChangeSize) {
			// Shrinks linearly toward MaxScale: at Percent 0.5 the scale is 0.9, at 1 it is 0.8;
			// alpha follows the scale only while sizing is on.
			float scale = 1- tPercent * (1- MaxScale);
			transform.localScale = new Vector3(scale, scale, scale);
			if(tChangeAlpha)	alpha = scale;
		}
		if(tChangeRotation) {
			// tAngle lies in [0, 2], so the final turn is between 90 and -270 degrees.
			float rotationZ = 90* (1-2*tAngle) * tPercent;
			transform.eulerAngles = new Vector3(0,0,rotationZ);
		}
	}
	public void OnMoveFontComplete(Hashtable Para) {
		movingTimer.ClearInterval();
		// Snaps to the exact end point, since the last progress step need not land on 1.
		float xp = (float) Para["endX"];
		float yp = (float) Para["endY"];
		
		transform.position = new Vector3(CoordinateSystem.FlashXToUnityX(xp) / 100, CoordinateSystem.FlashYToUnityY(yp) / 100, 0);
		transform.localScale = new Vector3(MaxScale,MaxScale,MaxScale);
		
		movingTimer.Dispose();
		// Listeners get the event before Dispose destroys the object.
		dispatch(GameEvent.FLY_SCORE_END,new FlyEvent(Score));
		Dispose();
	}
	public void Dispose() {
		base.Dispose();
		Destroy(gameObject);
	}
}
