/*
 * Static helpers that shuffle a list, draw a random integer in a range and turn the local clock
 * into a rough count of seconds.
 */
using System.Collections;
using UnityEngine;
using System;

public class publicMethods
{
	public static ArrayList RandomArray( ArrayList TmpAry)
	{
		ArrayList ReturnValAry = new ArrayList();
		// Each pass moves one random item out of TmpAry, so the caller's list is left empty.
		for (int i = TmpAry.Count; i > 0; i--)
		{
			int rndval = UnityEngine.Random.Range(0,TmpAry.Count);
			ReturnValAry.Add(TmpAry[rndval]);
			TmpAry.RemoveAt(rndval);
		}
		return ReturnValAry;
	}
	
	public static int getRandom(int min, int max)
	{
		// Range(int,int) excludes its top value, so getRandom(2,5) gives 2, 3 or 4.
		return min + UnityEngine.Random.Range(0, max - min);
	}
	
	public static int GetTimes() {
		System.DateTime now1 = System.DateTime.Now;
        return now1.Second + now1.Minute*60 + now1.Hour*60*60 + now1.Day*60*60*24 + now1.Month*30*24*60*60; //一个月按30天算
	}
	
}
