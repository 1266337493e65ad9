/*
 * Level icon whose Light child stays shown unless SetLightGone(true) hides it.
 */
using UnityEngine;

public class LevelIcon : Sprite
{
	public GameObject Light;
	
	public void Init()
	{
		SetLightGone(false);
	}
	
	public void SetLightGone(bool gone)
	{
		Light.SetActive(!gone);
	}
}
