/*
 * Turns a level layout into typed tiles, then builds Kyodai on it and shuffles.
 */
using UnityEngine;
using System.Collections;

public class Games
{
	public MainPage Game;
	public Arrays map;
	public int typeNum;
	public int time;
	public Kyodai kyodai;
	
	public Games(MainPage game)
	{
		Game = game;
	}
	
	public void init()
	{
		int n = 0;
		for(int i=0; i<map.Count; i++){
			for(int j=0; j<(map[i] as ArrayList).Count; j++){
				if((int)map[i,j] > 0){
					// Gives each two consecutive filled cells the same type: with typeNum 3, n =
					// 0..7 gives 1,1,2,2,3,3,1,1.
					map[i,j] = n / 2 % typeNum + 1;
					n++;
				}
			}
		}
		kyodai = new Kyodai(map);
		kyodai.disorder();
	}
	
	public void Dispose()
	{
		kyodai = null;
		map = null;
		Game = null;
	}
}
