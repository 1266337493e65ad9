/*
 * Plain record of a grid cell's row, column and type.
 */
using UnityEngine;
public class OrderUO{
	
	public int row;
	public int col;
	public int type;

	public OrderUO(int row,int col,int type)
	{
		this.row = row;
		this.col = col;
		this.type = type;

	}
}
