/*
 * Builds the table of level rows once and publishes how many there are. init leaves everything
 * untouched if LevelConfig.total_level is already positive. Otherwise it creates levels, appends
 * one row of ints per level, and copies levels.Count into both LevelConfig.total_level and
 * LevelConfig.min_level. Only after that does it ask GameData to reinitialise its star and score
 * arrays. LevelConfig.SetMapLength later reads that same total_level to decide how many map points
 * to build, so the number of rows here drives the length of the map.
 */
using UnityEngine;
using System.Collections;


public class LevelData {

	/// <summary>
	/// Stays unassigned until init runs past its guard; after that it holds one row per level, and
	/// its Count becomes the level total.
	/// </summary>
	public static Arrays  levels;

	public static void init(){
		
		// total_level is the only run-once flag. A second call returns here and keeps the existing
		// rows. If total_level was made positive by anything else before the first call, levels is
		// never built. If the rows added a count of 0, the guard would not stop a rebuild.
		if(LevelConfig.total_level>0){
			return;
		}
		
		// Created only after the guard, so a rebuild cannot replace rows that already set the
		// level count.
		levels = new Arrays(0, 0, null);
		// ArrayList(ICollection) copies the int array element by element, boxing each value, so a
		// reader must cast each entry back to int. Every row here is written with twelve values
		// that start and end with 0.
		levels.Add (new ArrayList(new int[]{0,1026,1026,1026,1026,1026,1026,1026,1026,1026,1026,0}));
		levels.Add (new ArrayList(new int[]{0,1806,1026,1026,0,0,0,0,1026,1026,1806,0}));
		levels.Add (new ArrayList(new int[]{0,1026,516,264,144,96,96,144,264,516,1026,0}));
		levels.Add (new ArrayList(new int[]{0,524,1042,1040,768,0,0,12,130,1154,772,0}));
		levels.Add (new ArrayList(new int[]{0,1542,1542,264,0,0,0,0,264,1542,1542,0}));
		levels.Add (new ArrayList(new int[]{0,240,8,4,1026,1026,1026,1026,512,256,240,0}));
		levels.Add (new ArrayList(new int[]{0,896,1152,1152,1792,0,0,14,18,18,28,0}));
		levels.Add (new ArrayList(new int[]{0,1152,640,384,1920,0,0,30,24,20,18,0}));
		levels.Add (new ArrayList(new int[]{0,0,1016,4,20,36,68,132,260,516,0,0}));
		levels.Add (new ArrayList(new int[]{0,0,240,264,264,264,264,264,264,240,0,0}));
		levels.Add (new ArrayList(new int[]{0,768,768,768,768,768,768,768,768,1020,1020,0}));
		levels.Add (new ArrayList(new int[]{0,1020,1020,96,96,96,96,96,96,96,96,0}));
		levels.Add (new ArrayList(new int[]{0,1806,924,504,240,96,96,96,96,96,96,0}));
		levels.Add (new ArrayList(new int[]{0,264,660,1122,612,408,408,612,1122,660,264,0}));
		levels.Add (new ArrayList(new int[]{0,504,504,96,96,96,96,96,96,504,504,0}));
		levels.Add (new ArrayList(new int[]{0,1542,780,408,408,240,408,264,264,408,240,0}));
		levels.Add (new ArrayList(new int[]{0,252,252,48,48,48,48,816,816,1008,480,0}));
		levels.Add (new ArrayList(new int[]{0,28,60,96,832,224,88,832,1472,1272,926,0}));
		levels.Add (new ArrayList(new int[]{0,780,1290,1434,1434,1266,612,96,96,96,96,0}));
		levels.Add (new ArrayList(new int[]{0,1806,1026,1530,264,264,264,264,1530,1026,1806,0}));
		levels.Add (new ArrayList(new int[]{0,240,264,264,1902,1170,1170,1902,264,264,240,0}));
		levels.Add (new ArrayList(new int[]{0,1170,660,408,1950,0,0,1950,408,660,1170,0}));
		levels.Add (new ArrayList(new int[]{0,0,0,96,240,144,1020,2046,2046,408,0,0}));
		levels.Add (new ArrayList(new int[]{0,32,96,224,248,2044,1022,496,112,96,64,0}));
		levels.Add (new ArrayList(new int[]{0,1020,1020,768,768,1008,1008,768,768,768,768,0}));
		levels.Add (new ArrayList(new int[]{0,780,792,816,864,960,960,864,816,792,780,0}));
		levels.Add (new ArrayList(new int[]{0,0,924,660,924,0,1542,1542,780,1020,240,0}));
		levels.Add (new ArrayList(new int[]{0,64,1696,672,928,428,446,54,62,108,448,0}));
		levels.Add (new ArrayList(new int[]{0,68,366,694,1702,0,0,68,366,694,1702,0}));
		levels.Add (new ArrayList(new int[]{0,0,408,1020,1902,1542,1542,780,408,240,96,0}));
		levels.Add (new ArrayList(new int[]{0,504,1020,1154,1152,768,12,18,1042,1020,504,0}));
		levels.Add (new ArrayList(new int[]{0,248,508,390,134,902,1164,1176,792,30,12,0}));
		levels.Add (new ArrayList(new int[]{0,1024,672,856,860,858,858,860,856,40,68,0}));
		levels.Add (new ArrayList(new int[]{0,1024,1344,1712,1712,1712,1712,1712,1712,1684,14,0}));
		// Rows are appended in sequence. Inserting or removing one here shifts the position of
		// every later row and changes levels.Count, which flows into total_level and from there
		// into the map length.
		levels.Add (new ArrayList(new int[]{0,2046,1026,1026,1806,264,264,1806,1026,1026,2046,0}));
		levels.Add (new ArrayList(new int[]{0,1950,1950,780,780,408,408,240,240,96,96,0}));
		levels.Add (new ArrayList(new int[]{0,1806,924,408,240,96,96,240,408,924,1806,0}));
		levels.Add (new ArrayList(new int[]{0,1020,1020,24,48,96,96,192,384,1020,1020,0}));
		levels.Add (new ArrayList(new int[]{0,1950,780,408,240,96,1020,96,1020,96,96,0}));
		levels.Add (new ArrayList(new int[]{0,96,1122,1638,1638,1542,2046,504,240,96,96,0}));
		levels.Add (new ArrayList(new int[]{0,96,240,408,780,780,1020,1020,780,780,780,0}));
		levels.Add (new ArrayList(new int[]{0,1016,1020,780,780,1020,1016,768,768,768,768,0}));
		levels.Add (new ArrayList(new int[]{0,780,780,780,780,780,780,780,780,1020,504,0}));
		levels.Add (new ArrayList(new int[]{0,1638,1266,1122,1170,1290,1290,1170,1122,1266,1638,0}));
		levels.Add (new ArrayList(new int[]{0,464,972,550,1174,358,1640,1682,1604,828,184,0}));
		levels.Add (new ArrayList(new int[]{0,584,1168,584,0,1008,1020,1012,1020,1008,480,0}));
		levels.Add (new ArrayList(new int[]{0,780,780,780,780,1020,1020,780,780,780,780,0}));
		levels.Add (new ArrayList(new int[]{0,126,126,14,822,950,454,224,880,1840,1536,0}));
		levels.Add (new ArrayList(new int[]{0,128,192,224,240,248,252,128,2046,2046,1020,0}));
		levels.Add (new ArrayList(new int[]{0,1434,756,1290,1686,612,612,1686,1290,756,1434,0}));
		levels.Add (new ArrayList(new int[]{0,1782,1170,408,1806,1122,1122,1806,408,1170,1782,0}));
		levels.Add (new ArrayList(new int[]{0,1470,1440,1078,1286,1888,110,1546,1730,90,2010,0}));
		levels.Add (new ArrayList(new int[]{0,1122,876,780,240,1782,1782,240,780,876,1122,0}));
		levels.Add (new ArrayList(new int[]{0,1246,1628,1816,1938,6,1536,1182,398,934,1970,0}));
		levels.Add (new ArrayList(new int[]{0,916,1590,1138,1250,1474,1082,1138,1250,1734,668,0}));
		levels.Add (new ArrayList(new int[]{0,1022,1538,1272,1996,8,256,830,498,1030,2044,0}));
		levels.Add (new ArrayList(new int[]{0,1008,1016,796,780,780,780,780,796,1016,1008,0}));
		levels.Add (new ArrayList(new int[]{0,1020,1020,768,768,1008,1008,768,768,1020,1020,0}));
		levels.Add (new ArrayList(new int[]{0,504,1020,780,768,768,828,828,780,1020,504,0}));
		levels.Add (new ArrayList(new int[]{0,780,796,828,892,1004,972,908,780,780,780,0}));
		levels.Add (new ArrayList(new int[]{0,504,1020,780,780,780,780,780,780,1020,504,0}));
		levels.Add (new ArrayList(new int[]{0,508,1020,768,768,1016,508,12,12,1020,1016,0}));
		levels.Add (new ArrayList(new int[]{0,1542,1542,1542,1542,1542,1638,1782,1950,1806,1542,0}));
		levels.Add (new ArrayList(new int[]{0,2046,2046,96,96,96,96,96,96,2046,2046,0}));
		// Values are kept exactly as written; nothing here reads, checks or transforms them, so
		// any change reaches the game unvalidated.
		levels.Add (new ArrayList(new int[]{0,240,504,780,780,408,1170,1806,0,2046,2046,0}));
		levels.Add (new ArrayList(new int[]{0,1542,780,408,408,2046,2046,408,408,780,1542,0}));
		levels.Add (new ArrayList(new int[]{0,504,1020,780,780,780,780,812,792,1020,494,0}));
		levels.Add (new ArrayList(new int[]{0,1016,1020,780,780,1020,1016,864,816,792,780,0}));
		levels.Add (new ArrayList(new int[]{0,924,1686,1170,1170,1530,1530,1170,1170,1686,924,0}));
		levels.Add (new ArrayList(new int[]{0,448,924,830,950,482,1144,1756,1996,924,56,0}));
		levels.Add (new ArrayList(new int[]{0,1782,1290,756,1290,1386,1386,1290,756,1290,1782,0}));
		levels.Add (new ArrayList(new int[]{0,1026,2046,1020,408,408,408,408,1020,2046,1026,0}));
		levels.Add (new ArrayList(new int[]{0,1534,1282,1402,1354,1354,1322,1322,1514,1034,2042,0}));
		levels.Add (new ArrayList(new int[]{0,1542,1806,1950,2046,1782,1638,1542,1542,1542,1542,0}));
		levels.Add (new ArrayList(new int[]{0,1950,1542,1386,1266,504,504,1266,1386,1542,1950,0}));
		levels.Add (new ArrayList(new int[]{0,1530,1902,96,1020,1542,1542,1020,96,1902,1530,0}));
		levels.Add (new ArrayList(new int[]{0,1902,1782,1170,924,1542,1542,924,1170,1782,1902,0}));
		levels.Add (new ArrayList(new int[]{0,2044,1422,1542,1650,1234,1202,1254,1542,1818,1022,0}));
		levels.Add (new ArrayList(new int[]{0,240,248,168,504,396,508,508,1020,1020,1758,0}));
		levels.Add (new ArrayList(new int[]{0,2046,1794,1914,74,1986,1086,1312,1518,1038,2046,0}));
		levels.Add (new ArrayList(new int[]{0,1902,1386,1902,96,1950,1950,96,1902,1386,1902,0}));
		levels.Add (new ArrayList(new int[]{0,1902,1530,1542,612,1782,1782,612,1542,1530,1902,0}));
		levels.Add (new ArrayList(new int[]{0,2046,2046,408,408,408,408,408,408,2046,2046,0}));
		levels.Add (new ArrayList(new int[]{0,1518,1384,1902,98,2046,2046,1120,1902,362,1914,0}));
		levels.Add (new ArrayList(new int[]{0,144,1022,2046,1680,2044,1022,150,2046,2044,144,0}));
		levels.Add (new ArrayList(new int[]{0,2046,2046,876,876,876,876,876,876,2046,2046,0}));
		levels.Add (new ArrayList(new int[]{0,2046,1806,1782,1386,1434,1434,1386,1782,1806,2046,0}));
		levels.Add (new ArrayList(new int[]{0,1638,2046,1020,876,2046,2046,876,1020,2046,1638,0}));
		levels.Add (new ArrayList(new int[]{0,2046,1638,1530,1386,2046,2046,1386,1530,1638,2046,0}));
		levels.Add (new ArrayList(new int[]{0,1530,408,2046,2046,1530,1530,2046,2046,408,1530,0}));
		levels.Add (new ArrayList(new int[]{0,2046,1530,2046,2046,1950,1950,2046,2046,1530,2046,0}));
		levels.Add (new ArrayList(new int[]{0,2046,2046,1782,2046,2046,2046,2046,1782,2046,2046,0}));
		levels.Add (new ArrayList(new int[]{0,2046,1530,2046,2046,2046,2046,2046,2046,1530,2046,0}));
		levels.Add (new ArrayList(new int[]{0,1020,2046,2046,2046,2046,2046,2046,2046,2046,1020,0}));
		levels.Add (new ArrayList(new int[]{0,1022,1534,2046,2046,2046,2046,2046,2046,2042,2044,0}));
		levels.Add (new ArrayList(new int[]{0,2046,1790,1534,2046,2046,2046,2046,2042,2038,2046,0}));
		levels.Add (new ArrayList(new int[]{0,2046,2046,2046,1982,1918,2030,2014,2046,2046,2046,0}));
		levels.Add (new ArrayList(new int[]{0,1534,1022,2046,2046,2046,2046,2046,2046,2044,2042,0}));
		levels.Add (new ArrayList(new int[]{0,1278,1022,1022,2046,2046,2046,2046,2046,2046,2046,0}));
		// This is the hundredth and last row added. Whatever levels.Count reports after it becomes
		// the level total below.
		levels.Add (new ArrayList(new int[]{0,2046,2046,2046,2046,2046,2046,2046,2046,2046,2046,0}));
		//这里是修正关数
		//也就是默认游戏的总关数
		LevelConfig.min_level = LevelConfig.total_level =  levels.Count;
		// The chained assignment runs right to left: total_level takes levels.Count first, then
		// min_level takes that same value. The GameData calls come after it, so anything they read
		// from LevelConfig already holds the new count.
		GameData.ReInitLevelStarAry();
		// Made only on the first successful init, since later calls return at the guard before
		// reaching these reinitialisations.
		GameData.ReInitLevelScoreAry();
	}
}
