/*
 * Shows the level-clear window with its title and the time bonus, score and best numbers, starting
 * with all stars hidden. Once the window has scaled in, WindowsIn reveals the earned stars one at
 * a time, 0.4 s apart, each with its own star sound.
 */
using UnityEngine;
using System.Collections;

public class LevelCompleteWin : WindowsBase
{
	public GameFonts Fonts_link;
	public GameObject TxtTitle;
	public GameScoreScript TimeBonusNum;
	public GameScoreScript ScoreNum;
	public GameScoreScript BestNum;
	public GameObject[] Stars;
	public GameButton OkButton;
	
	private int starNum;
	
	public void init(int level, int timeBonus, int score, int best, int starNum)
	{
		// Kept for ShowStars, which runs only after the window has scaled in.
		this.starNum = starNum;
		AddTxt(Fonts_link, TxtTitle, "font2", "Level " + level + " Clear", 24f);
		AddTxt(Fonts_link, OkButton.gameObject, "font1", "OK", 17f);
		
		TimeBonusNum.init();
		TimeBonusNum.setNumber(timeBonus);
		ScoreNum.init();
		ScoreNum.setNumber(score);
		BestNum.init();
		BestNum.setNumber(best);
		
		for(int i = 0; i < Stars.Length; i++)
		{
			Stars[i].SetActive(false);
		}
		
		OkButton.addEventListener(Event.EVENT_MOUSE_UP, OkHandle);
		
		init(true, string.Empty);
	}
	
	override protected void WindowsIn()
	{
		StartCoroutine(ShowStars());
	}
	
	IEnumerator ShowStars()
	{
		// starNum must not exceed Stars.Length, or Stars[i] throws.
		for(int i = 0; i < starNum; i++)
		{
			yield return new WaitForSeconds(0.4f);
			Stars[i].SetActive(true);
			Game.Control.Sound.PlaySound(GameConfig.StarsClip + i, 1, 0);
		}
	}
	
	public void OkHandle()
	{
		Game.Control.Sound.PlaySound(GameConfig.ButtonClip, 1, 0);
		(Game as MainPage).LevelComplete_Out();
	}
}
