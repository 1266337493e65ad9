/*
 * Holds the link-up board logic on a [row, col] map where 0 is empty and a positive value is a
 * tile type. getPoints looks for a joining path with at most two turns: a straight line, one
 * corner, or two corners found by walking out from the first tile. It returns the path's points,
 * or an empty list if there is none. The pair search reuses getPoints for hints and check, and
 * disorder reshuffles tile types until some pair can be joined.
 */
using UnityEngine;
using System.Collections;

public class Kyodai
{
	public int rows;
	public int cols;
	public Arrays map;
	
	private ArrayList helpArr;
	
	public Kyodai(Arrays map)
	{
		this.map = map;
		rows = map.Count;
		// The map needs at least one row, or map[0] throws.
		cols = (map[0] as ArrayList).Count;
	}
	
	private bool isEmpty(int col,int row)
	{
		// Cells outside the grid count as filled, so no path leaves the board.
		return col >= 0 && col < cols && row >= 0 && row < rows && (int)map[row,col] == 0;
	}
	
	//cells strictly between two points of one row or one column are empty
	private bool lineEmpty(int col1,int row1,int col2,int row2)
	{
		if(row1 == row2){
			for(int c=Mathf.Min(col1,col2)+1; c<Mathf.Max(col1,col2); c++){
				if(!isEmpty(c,row1)) return false;
			}
			return true;
		}
		if(col1 == col2){
			for(int r=Mathf.Min(row1,row2)+1; r<Mathf.Max(row1,row2); r++){
				if(!isEmpty(col1,r)) return false;
			}
			return true;
		}
		// Two points that share neither a row nor a column are never joined in a straight line.
		return false;
	}
	
	private ArrayList point(int col,int row)
	{
		// Points are stored as [col, row].
		return new ArrayList(new int[]{col,row});
	}
	
	public bool equal(int col1,int row1,int col2,int row2)
	{
		if(col1 == col2 && row1 == row2){
			// A cell never matches itself, and empty cells (0) match nothing.
			return false;
		}
		return (int)map[row1,col1] > 0 && (int)map[row1,col1] == (int)map[row2,col2];
	}
	
	public ArrayList getPoints(int col1,int row1,int col2,int row2)
	{
		ArrayList points = new ArrayList();
		points.Add(point(col1,row1));
		// Straight join; adjacent tiles pass because no cell lies between them.
		if(lineEmpty(col1,row1,col2,row2)){
			points.Add(point(col2,row2));
			return points;
		}
		// One turn at (col1, row2), which must be empty; the next test tries the corner (col2,
		// row1).
		if(isEmpty(col1,row2) && lineEmpty(col1,row1,col1,row2) && lineEmpty(col1,row2,col2,row2)){
			points.Add(point(col1,row2));
			points.Add(point(col2,row2));
			return points;
		}
		if(isEmpty(col2,row1) && lineEmpty(col1,row1,col2,row1) && lineEmpty(col2,row1,col2,row2)){
			points.Add(point(col2,row1));
			points.Add(point(col2,row2));
			return points;
		}
		int[] dc = new int[]{1,-1,0,0};
		int[] dr = new int[]{0,0,1,-1};
		for(int k=0; k<4; k++){
			int c = col1 + dc[k];
			int r = row1 + dr[k];
			// Two turns: walk out from the first tile over empty cells. After a sideways step the
			// second corner is (c, row2), and after an up or down step it is (col2, r); both legs
			// must be clear. For example, stepping right from (2,5) to (3,5) tries the corners
			// (3,5) and (3,row2).
			while(isEmpty(c,r)){
				int qc = dc[k] != 0 ? c : col2;
				int qr = dc[k] != 0 ? row2 : r;
				if(isEmpty(qc,qr) && lineEmpty(c,r,qc,qr) && lineEmpty(qc,qr,col2,row2)){
					points.Add(point(c,r));
					points.Add(point(qc,qr));
					points.Add(point(col2,row2));
					return points;
				}
				c += dc[k];
				r += dr[k];
			}
		}
		// With no path the list is empty, without even the start point.
		return new ArrayList();
	}
	
	public void remove(int col1,int row1,int col2,int row2)
	{
		map[row1,col1] = 0;
		map[row2,col2] = 0;
	}
	
	public int GetLeftsTile()
	{
		int n = 0;
		for(int i=0; i<rows; i++){
			for(int j=0; j<cols; j++){
				if((int)map[i,j] > 0) n++;
			}
		}
		return n;
	}
	
	public bool isEnd()
	{
		return GetLeftsTile() == 0;
	}
	
	//[row1,col1,row2,col2] of a pair that can be joined, -1s when none
	private ArrayList findPair()
	{
		for(int i=0; i<rows * cols; i++){
			for(int j=i+1; j<rows * cols; j++){
				// Cell index i stands for col i % cols and row i / cols: with 8 columns, 19 is col
				// 3, row 2.
				if(equal(i % cols,i / cols,j % cols,j / cols) && getPoints(i % cols,i / cols,j % cols,j / cols).Count > 0){
					// Returned row first, unlike the [col, row] points of getPoints.
					return new ArrayList(new int[]{i / cols,i % cols,j / cols,j % cols});
				}
			}
		}
		return new ArrayList(new int[]{-1,-1,-1,-1});
	}
	
	public bool check()
	{
		return (int)findPair()[0] >= 0;
	}
	
	public ArrayList GetHelpArr(bool last)
	{
		if(!last){
			// With last = true it returns the previous result without searching; this is null if
			// no search has run yet.
			helpArr = findPair();
		}
		return helpArr;
	}
	
	public bool disorder()
	{
		ArrayList types = new ArrayList();
		for(int i=0; i<rows; i++){
			for(int j=0; j<cols; j++){
				if((int)map[i,j] > 0) types.Add(map[i,j]);
			}
		}
		// Tries up to 100 shuffles. If none leaves a joinable pair it returns false and keeps the
		// last shuffle.
		for(int times=0; times<100; times++){
			types = publicMethods.RandomArray(types);
			int index = 0;
			for(int i=0; i<rows; i++){
				for(int j=0; j<cols; j++){
					// Filled cells stay where they are; only their types move, in row order.
					if((int)map[i,j] > 0) map[i,j] = types[index++];
				}
			}
			if(check()){
				return true;
			}
		}
		return false;
	}
}
