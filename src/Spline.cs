/*
 * Interpolates one value through three keys with a cubic Hermite curve. Each key holds a value and
 * a tangent. Calculate sets each end tangent to the neighbouring difference and the inner tangent
 * to the mean of the two differences. getPoint maps t from 0 to 1 over the segments between keys.
 */
using UnityEngine;
using System.Collections;

public class Spline {
	private ArrayList keys;
	public Spline(float p1,float p2,float p3) {
		InitSpline(p1,p2,p3);
	}
	//three array p1-p2-p3
	public void InitSpline(float p1,float p2,float p3) {
		keys = new ArrayList();
		addKey(p1);
		addKey(p2);
		addKey(p3);
		// Keys 0, 10 and 40 get tangents 10, 20 and 30.
		Calculate(false);
	}
	
	private void addKey(float value) {
		ArrayList key = new ArrayList();
		key.Add(value);
		key.Add(value);
		keys.Add(key);
	}
	private void Calculate(bool cycled){
		if(cycled) {
			keys.Add(keys[0]);
		}
		float d ;
		float d2 ;
		float e ;
		if(cycled) {
			d = Get2Keys(0,0) - Get2Keys((keys.Count-2),0);
			d2 = Get2Keys(1,0) - Get2Keys(0,0);
			e = d2 - d;
			Set2Keys(0,1,(d + 0.5f * e));
			Set2Keys(keys.Count-1,1,Get2Keys(0,1));
		}else if(keys.Count >1) {
			Set2Keys(0,1,(Get2Keys(1,0) - Get2Keys(0,0)));
			Set2Keys((keys.Count-1),1,(Get2Keys((keys.Count-1),0)-Get2Keys((keys.Count-2),0)) );
		}
		int i = 1;
		for(i=1; i < keys.Count-1;i++) {
			d = Get2Keys(i,0) - Get2Keys((i-1),0);
			d2 = Get2Keys((i+1),0) - Get2Keys(i,0);
			e = d2 - d;
			Set2Keys(i,1,(d + 0.5f * e));
		}
	}
	
	private float getSectors() {
		return keys.Count - 1;
	}
	
	//one channel that will across
	public float getPoint(float t) {
		// Three keys give two segments of 0.5 each. t 0.25 falls in segment 0 at local 0.5, which
		// for keys 0, 10, 40 gives 0×0.5 + 10×0.125 + 10×0.5 + 20×(-0.125) = 3.75. A t of 1 or
		// more returns the last key; t must not be negative, since a negative segment index is out
		// of range.
		float sec = 1/getSectors();
		int i = (int) Mathf.Floor(t/sec);
		if(i >= getSectors()){
			return Get2Keys(keys.Count-1,0);
		}
		return getFrame(i,(t - i * sec) / sec);
	}
	//get global gradient
	private float getGlobalGradient(float t){
		float sec = 1/getSectors();
		int index = (int) Mathf.Floor(t/sec);
		if(index >= getSectors()){
			return Get2Keys(keys.Count-1,0);
		}
		float localT = (t - index * sec) / sec;
		return getGradient(index,localT);
	}
	
	//get point gradient
	private float getGradient(int i,float t) {
		return GetGradient(Get2Keys(i,0),Get2Keys(i+1,0),Get2Keys(i,1),Get2Keys(i+1,1),t);
	}
	//get point frame
	private float getFrame(int i,float t) {
		return SplineInterpolation(Get2Keys(i,0),Get2Keys(i+1,0),Get2Keys(i,1),Get2Keys(i+1,1),t);
	}
	//spline interpolation
	private float SplineInterpolation(float x1,float x2,float r1,float r2,float t) {
		float t2 = t * t;
		float t3 = t2 * t;
		return x1 * (2 * t3 - 3 * t2 + 1) + r1 * (t3 - 2 * t2 + t) + x2 * (-2 * t3 + 3 * t2) + r2 * (t3 - t2);
	}
	//get spline Gradient
	private float GetGradient(float x1,float x2,float r1,float r2,float t) {
		float t2 = t * t;
		return 6 * x1 * (t2 - t) + r1 * (3 * t2 - 4 * t + 1) + 6 * x2 * (t - t2) + r2 * (3 * t2 - 2 * t);
	}
	
	//get object 2Keys data
	public float Get2Keys(int i,int j) {
		// Slot 0 holds the value and slot 1 the tangent, both stored as boxed floats.
		ArrayList key = keys[i] as ArrayList;
		return (float)key[j];
	}
	
	public void Set2Keys(int i,int j,float value) {
		ArrayList key = keys[i] as ArrayList;
		key[j] = value;
	}
}
