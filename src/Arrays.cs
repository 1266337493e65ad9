/*
 * A grid kept as an ArrayList of row ArrayLists, read or written as [row, col]; rows may differ in
 * length.
 */
using UnityEngine;
using System.Collections;

public class Arrays : ArrayList
{
	public Arrays(int rows,int cols,object fill)
	{
		for(int i=0; i<rows; i++){
			ArrayList row = new ArrayList();
			for(int j=0; j<cols; j++){
				row.Add(fill);
			}
			Add(row);
		}
	}
	
	/// <summary>
	/// Makes that many rows, each with no columns.
	/// </summary>
	public Arrays(int rows):this(rows,0,null)
	{
	}
	
	public Arrays(ArrayList list):base(list)
	{
	}
	
	public object this[int i,int j]
	{
		get{
			return (this[i] as ArrayList)[j];
		}
		set{
			(this[i] as ArrayList)[j] = value;
		}
	}
	
	public int length
	{
		get{
			return Count;
		}
	}
}
