/*
 * Level thumbnail showing its number and earned stars. A click opens the game page with LevelNum,
 * but only for levels up to unlock_level.
 */
using UnityEngine;
using System.Collections;

public class LevelSelectThume : SelectPointBase
{
	public GameScoreScript LevelNum;
	public GameObject[] Stars;
	
	public void init(int level)
	{
		base.init(level);
		name = "Level" + level;
		
		LevelNum.init();
		LevelNum.setNumber(level);
		
		int starNum = GameData.getStarOfLevel(level);
		for(int i = 0; i < Stars.Length; i++)
		{
			// For example, 2 earned stars show Stars[0] and Stars[1].
			Stars[i].SetActive(i < starNum);
		}
	}
	
	void OnMouseUp()
	{
		if(levelId <= LevelConfig.unlock_level)
		{
			Game.Sound.PlaySound(GameConfig.ButtonClip, 1, 0);
			Hashtable para = new Hashtable();
			para.Add("LevelNum", levelId);
			Game.GoToPage(GameControl.GAME_INDEX, para);
		}
	}
}
