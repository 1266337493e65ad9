/*
 * Represents one board tile. init puts the tile at the screen spot of its grid cell (offx + col *
 * dw, offy + row * dh) and shows the child for its type. A click is passed to the game page.
 * ChangeToPostion tweens the tile to a new cell over 0.5 s, and then MoveComplete snaps it exactly
 * there and calls the game's SufferComplete.
 */
using UnityEngine;
using System.Collections;

public class Fruit : Sprite
{
	//one child per kind: Kinds[type - 1] is shown
	public GameObject[] Kinds;
	public GameObject Selected;
	
	[HideInInspector]
	public MainPage Game;
	[HideInInspector]
	public int col;
	[HideInInspector]
	public int row;
	[HideInInspector]
	public int type;
	
	public void init(int col,int row,int type)
	{
		this.col = col;
		this.row = row;
		this.type = type;
		SetFlashPostion(Maps.offx + col * Maps.dw, Maps.offy + row * Maps.dh);
		for(int i=0; i<Kinds.Length; i++){
			// A type of 0, or one above Kinds.Length, leaves every kind hidden.
			Kinds[i].SetActive(i == type - 1);
		}
		unselect();
	}
	
	void OnMouseUp()
	{
		Game.mousePressHandler(this);
	}
	
	public void select()
	{
		Selected.SetActive(true);
	}
	
	public void unselect()
	{
		Selected.SetActive(false);
	}
	
	public void Remove()
	{
		Dispose();
	}
	
	/// <summary>
	/// Takes the row first, unlike init.
	/// </summary>
	public void ChangeToPostion(int row,int col)
	{
		this.row = row;
		this.col = col;
		// For example, row 3 and column 5 give the name "m3_5".
		name = "m" + row + "_" + col;
		float px = CoordinateSystem.getRealPos(CoordinateSystem.FlashXToUnityX(Maps.offx + col * Maps.dw));
		float py = CoordinateSystem.getRealPos(CoordinateSystem.FlashYToUnityY(Maps.offy + row * Maps.dh));
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(px, py, transform.position.z), "time", 0.5f, "oncomplete", "MoveComplete"));
	}
	
	public void MoveComplete()
	{
		SetFlashPostion(Maps.offx + col * Maps.dw, Maps.offy + row * Maps.dh);
		Game.SufferComplete();
	}
}
