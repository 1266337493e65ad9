/*
 * Holds grid layout constants and turns stored level numbers into grid rows, one bit per cell.
 */
using UnityEngine;
using System.Collections;
public class Maps{



	static public int dw = 47;
	static public int dh = 47;

	static public ArrayList typeNumArr = new ArrayList( new int[]{4,2,4,4,4,4,4,2,2,4 });// 种类数量

	static public ArrayList timeArr = new ArrayList( new int[] {13,13,17,25,25,25,25,25,25,25,25,25,38,38,50,50,50,50,125,120 }); // 时间 (秒)

	static public int offx =  -19;

	static public int offy =  120;


	static public Arrays getMap(int stageNum)
	{
		// Stage numbers are 1-based.
		return numsToMap(LevelData.levels[stageNum - 1] as ArrayList);
	}

	static public Arrays numsToMap(ArrayList nums)
	{
		int row = nums.Count;
		
		Arrays map = new Arrays(row);
		
		for(int i = 0;i < row;i ++){
			map[i] = numToArr((int)nums[i]);
		}

		return map;
	}

	static public ArrayList numToArr(int num,int width=12)
	{		
		ArrayList cells = new ArrayList();

		for(int i = 0;i<width;i++){
			// Inserting each low bit at the front leaves the most significant bit first: num 5
			// with width 4 gives [0,1,0,1].
			cells.Insert(0,(num & 0x1));
			num >>=1;
		}
		
		return cells;
	}
}
