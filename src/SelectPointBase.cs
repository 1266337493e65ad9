/*
 * Shows a level point in one of two states, passing 1 to BackGrooud_Obj.init when levelId is at
 * most LevelConfig.unlock_level, else 0.
 */
using UnityEngine;

public class SelectPointBase : Sprite
{

	[HideInInspector]public int levelId;
	public MultipleView BackGrooud_Obj;
	[HideInInspector]public GameControl Game;
	protected string Name = "Point";

	public void init(int levelid){
		levelId = levelid;
		if(levelId <= LevelConfig.unlock_level){
			BackGrooud_Obj.init(1);
		}else{
			BackGrooud_Obj.init(0);
		}
	}

	public void Dispose(){
		Game = null;
		base.Dispose();
		Destroy(base.gameObject);
	}
}
