/*
 * Holds the level-map layout as shared static state. init fills map with six hand-placed lists of
 * pipe-separated number strings, one string per point. SetMapLength then appends copies of those
 * lists, in order, until their combined entry count reaches total_level, using AddToMap to copy a
 * list and GetMapTotalCount to sum entries. init must run before SetMapLength, and total_level
 * must already hold the level count (LevelData.init sets it), or the comparison is made against 0
 * and no copies are added.
 */
using System.Collections;
using UnityEngine;
using System;

/// <summary>
/// Every member is static. mapLength stays 0 until SetMapLength sets it. unlock_level starts at -1,
/// so every level id of 0 or more compares as above it until it is raised. min_level's starting 20
/// is overwritten by LevelData.init.
/// </summary>
public class LevelConfig
{
	//关数(25关一页)
	public static int total_level;
	//地图顺序
	public static ArrayList map;

	//当前页最大的关
	public static int curentPageMaxIndex = 1;
	//最小默认的游戏页数,与25
	public static int min_level = 20;
	/**
	 * 解锁关
	 */
	public static int unlock_level = -1;
	/**
	 * 解锁关的前一关
	 */
	public static int before_level = -1;
	/**
	 * 当前关
	 */
	public static int current_level = -1;
	/**
	 * 地图序列
	 */
	public static int map_num = 1;
	//地图的总长度
	public static int mapLength;

	/**
	 * 初始化地图序列
	 */
	public static void init ()
	{
		// Each call replaces map with a fresh list, which drops any copies SetMapLength appended;
		// mapLength is not reset here, so a later SetMapLength call would skip.
		map = new ArrayList ();
		ArrayList mapArray = new ArrayList ();
		// The six lists hold 14, 14, 15, 12, 14 and 17 strings, 86 in all, which is the total
		// SetMapLength starts counting from.
		mapArray.Add ("101.8|157|143.2|143.5|161.8|133.6|181.2|132.5"); //point0
		mapArray.Add ("224.2|133.6|269.8|140.8|289.8|150|302.2|167.6"); //1
		mapArray.Add ("333.8|195|310.2|234.6|289.8|245.6");//2
		mapArray.Add ("241.8|255.6|200.2|274|180.8|281.6|157.2|286");//3
		mapArray.Add ("111.8|295|75.2|318|67.8|343|87.8|359|115.8|366|141.2|367");//4
		mapArray.Add ("196.8|365|243.2|354|268.2|350|288.8|359|304|374");//5
		mapArray.Add ("340|407|360|445|371|466");//6
		mapArray.Add ("391|505|417|545|437|563");//7
		mapArray.Add ("434|607|388|632|362|633|341|621");//8
		mapArray.Add ("297|599|258|576");//9
		mapArray.Add ("226|547|191|516|168|506");//10
		mapArray.Add ("123|517|80|537|60|548");//11
		mapArray.Add ("45|592|59|631|82|642|105|639");//12
		mapArray.Add ("154|625");//13
		//0
		map.Add (mapArray);
		
		mapArray = new ArrayList ();
		mapArray.Add ("372.4|165|328.8|149|310.8|139.6|290.4|136.6"); //point0
		mapArray.Add ("244.8|149|198.4|159.6|177.4|170|163.8|191.6"); //1
		mapArray.Add ("141.4|230|156.4|270.6|163.8|291|185.8|300.6");//2
		mapArray.Add ("237.4|300.6|284.8|302.6|306.8|298|328.8|301.6");  //3
		mapArray.Add ("377.8|307|412.4|337|422.8|355.6|421.4|375|411.4|393.6");//4
		mapArray.Add ("382.8|423|340.8|441.6|319.4|447|295.8|449.6"); //5
		mapArray.Add ("244.8|448.6|200.4|448.6|180.8|446|159.4|450");//6
		mapArray.Add ("118.4|456.6|90.4|488.6|70.4|503.6|79.4|523.6");//7
		mapArray.Add ("78.8|562.6|102.4|597.6|122.4|613"); //8
		mapArray.Add ("166|630|206.8|617.6|223.4|606.6"); //9
		mapArray.Add ("264.8|589|298.8|564|314.4|556.6");//10
		mapArray.Add ("355.8|542.6|397.4|548.6|416.4|548.6|435.4|554.6|434.4|573");//11
		mapArray.Add ("426.8|614.06|392.4|638|377.8|649.6");//12
		mapArray.Add ("335|642");//13
		map.Add (mapArray);
		
		mapArray = new ArrayList ();
		mapArray.Add ("120.4|220.6|155.8|194.6|171.8|180"); //point0
		mapArray.Add ("209.4|152|257.4|158");//0
		mapArray.Add ("304.4|173.6|342.8|187|359.8|198.6|379.8|201.6");//1
		mapArray.Add ("420.8|214.6|438.4|257|430.8|279");//2
		mapArray.Add ("394.4|311.6|345.4|323.6"); //3
		mapArray.Add ("296.4|317.6|246.8|319.6|223.8|324");//4
		mapArray.Add ("178.8|344.6|136.8|368.6|114.4|377");//5
		mapArray.Add ("90.8|403.6|108.4|436.6|126.8|453");//6
		mapArray.Add ("169.8|466|208.4|482|226.4|488");//7
		mapArray.Add ("268.8|482|318.4|487");//8
		mapArray.Add ("364.8|466|415.8|463|434.8|481|430.8|504");//9
		mapArray.Add ("414.8|545.6|374.8|575.6");//10
		mapArray.Add ("336.8|601|288.8|620.6");//11
		mapArray.Add ("240|632|192.8|650.6|168|645"); //12
		mapArray.Add ("119|630");//13
		map.Add (mapArray);
		
		mapArray = new ArrayList ();
		mapArray.Add ("72.3|160.5|114.8|157.5|136.3|155.5");
		mapArray.Add ("179.3|155.5|220.8|161.5|239.3|169.5");
		mapArray.Add ("284.3|189.5|323.8|209|342.8|215");
		mapArray.Add ("381.3|234.5|389.8|274");
		mapArray.Add ("395.3|318.5|359.8|344|344.8|353.5");
		mapArray.Add ("304.3|375.5|263.3|388.5|245.8|397");
		mapArray.Add ("204.3|411.5|164.8|431|149.3|439.5");
		mapArray.Add ("112.3|462.5|97.8|503");
		mapArray.Add ("98.3|547.5|108.8|589.5|124.3|608.5|145.8|618.5");
		mapArray.Add ("194.3|622.5|244.8|629.5");
		mapArray.Add ("297.3|629.5|341.8|623.5|358.8|617.5");
		mapArray.Add ("397.3|598.5");
		map.Add (mapArray);

		mapArray = new ArrayList ();
		mapArray.Add ("426.25|124|400.25|159|389.25|171|382.25|187"); //0
		mapArray.Add ("366.3|228|352.3|266|348.3|283"); //1
		mapArray.Add ("342.75|323|358.3|362|368.25|380"); //2
		mapArray.Add ("393.3|426|405.3|460|411.3|476|411.25|494"); //3
		mapArray.Add ("402.3|538|388.25|576"); //4
		mapArray.Add ("366|610|332|635|316|645|296|645"); //5
		mapArray.Add ("252|630|203|635"); //6
		mapArray.Add ("158|620|115|622|101.75|607"); //7
		mapArray.Add ("71.75|578|66.8|534|67.8|515"); //8
		mapArray.Add ("92.8|475|115.75|437|127.75|419"); //9
		mapArray.Add ("138.75|376|152.75|333"); //10
		mapArray.Add ("160.75|286|146.25|245"); //11
		mapArray.Add ("117.75|215|98|179|88.75|167"); //12
		mapArray.Add ("64.3|135"); //13
		map.Add (mapArray);

		mapArray = new ArrayList ();
		mapArray.Add ("51|138|97|128|118|124"); //point0
		mapArray.Add ("168|122|212|118|232|118|252|119"); //1
		mapArray.Add ("299|128|342|128"); //2
		mapArray.Add ("391|141|435|150|448|168|440|190"); //3
		mapArray.Add ("405|224|358|223|336|222"); //4
		mapArray.Add ("290|224|243|223|224|227"); //5
		mapArray.Add ("181|238|140|263"); //6
		mapArray.Add ("107|293|104|332"); //7
		mapArray.Add ("105|376|145|396"); //8
		mapArray.Add ("187|408|234|399|255|395"); //9
		mapArray.Add ("305|399|345|406|364|411|379|424"); //10
		mapArray.Add ("400|463|424|498|435|517"); //11
		mapArray.Add ("440|563|436|611|415|626"); //12
		mapArray.Add ("367|640|318|641|297|639"); //13
		mapArray.Add ("255|623|207|604|189|589"); //14
		mapArray.Add ("152|564|102|559|80|564"); //15
		mapArray.Add ("35|585"); //16
		map.Add (mapArray);

	}

	/**
	 * 设置map顺序
	 */
	public static void SetMapLength ()
	{
		// A nonzero mapLength means the extension already ran, so the whole loop is skipped.
		if (mapLength == 0) {
			int index = -1;
			while (true) {
				
				// Each pass appends exactly one list, so index keeps pace with the growth: it
				// copies map[0], then map[1], and past the first six it copies the copies,
				// repeating the original order. With total_level 100, pass one sees 86 < 100 and
				// appends a copy of list 0 (14 entries); pass two sees 100 and stops, so mapLength
				// is 100.
				index ++;
				if (index >= map.Count) {
					index = 0;
				}
				int length = GetMapTotalCount ();
				// The result can overshoot: with total_level 90, the same single copy gives
				// mapLength 100. With total_level of 86 or less, nothing is copied and mapLength
				// is 86.
				if (length < LevelConfig.total_level) {
					AddToMap (index);
				} else {
					mapLength = length;
					break;
				}
			}
		}
	}
	/**
	 * 关卡数少于地图数,添加序列
	 * @param	Index
	 */
	public static void AddToMap (int Index)
	{
		// Index must be below the current map count or the indexer throws. The new list is a
		// distinct object, but it holds the same string entries.
		ArrayList pMap = map [Index] as ArrayList;
		ArrayList newMap = new ArrayList ();
		for (int i = 0; i < pMap.Count; i++) {
			newMap.Add (pMap [i]);
		}
		map.Add (newMap);
	}
	/**
	 * 获取地图总长度
	 * @return
	 */
	
	public static int GetMapTotalCount ()
	{
		// Counts strings across all lists, not the lists themselves; the as-cast relies on every
		// element being an ArrayList, as init and AddToMap make them.
		int Count = 0;
		for (int i = 0; i < map.Count; i++) {
			ArrayList pMap = map [i] as ArrayList;
			Count += pMap.Count;
		}
		return Count;
	}
}
