/*
 * Lays out a string as bitmap-font glyph objects under this object. Init reads optional settings
 * from the table, uppercases the text and maps each character to its position in fontMode. It
 * collects glyphs into rows that break at '@' or once they reach rowWidth, and hands each row to
 * SetRowFont. SetRowFont instantiates the glyph prefabs, places them from this object's position
 * and shifts the row for alignment. Positions are worked out in Flash-style pixels and divided by
 * 100 into Unity units, and the widest row is kept in FontWidth.
 */
using UnityEngine;
using System.Collections;

public class Fonts : MonoBehaviour {
	//all fontList
	public GameObject[] fontList;
	public float[] widthList;
	public GameObject[] font2List;
	public float[] width2List;
		
	//current Fonts Attribute
	private string fontName;
	private float fontWidth;
	public static int alignLeft = 1;
	public static int alignCenter = 2;
	public static int alignRight = 3;
	private int align = alignCenter;
	private float rowWidth = 420;
	private float rowHeight = 25;
	private string sortLayer = string.Empty;
	private int sortId = 0;
	private float scale = 1;
	
	//current Fonts str Attribute
	private string fontMode = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789,.!? ";
	private int blankIndex = 40;
	private float blankWidth = 10;
	
	//str init offx and offy
	private float offX = 0;
	private float offY = 0;
	private float initX = 0;
	private float initY = 0;

	
	/// <summary>
	/// Keys for the Init table; each value must be boxed as its field's type (float, int or
	/// string), or the cast throws.
	/// </summary>
	public static string Fonts_OffX 		= "offX";
	public static string Fonts_OffY 		= "offY";
	public static string Fonts_RowWidth 	= "rowWidth";
	public static string Fonts_RowHeight 	= "rowHeight";
	public static string Fonts_FontWidth 	= "fontWidth";
	public static string Fonts_Align 		= "align";
	public static string Fonts_SortLayer	= "sortLayer";
	public static string Fonts_SortId		= "sortId";
	public static string Fonts_Scale		= "scale";
	public static string Fonts_FontMode		= "fontMode";
	public static string Fonts_BlankIndex	= "blankIndex";
	public static string Fonts_BlankWidth	= "blankWidth";

	//init font char
	//Para parameter contains offX,offY,fontWidth,rowWidth,rowHeight,sortLayer,sortID
	//Para create offX the left distance from current postion
	//Para create offY the top distance from current postion
	//Para create fontWidth if font no width to get
	//Para create align is alignLeft,alignCenter,alignRight
	//Para create rowWidth one line pixel width
	//Para create rowHeight multilple line pixel height row by row
	//Para create sortLayer Layer
	//Para create sortID layer id
	//Para create scale font scale
	//Para create fontMode define Mode ABC123....
	//Para create blankIndex define blank image selelct blankMode.indexOf()
	//Para create blankWidth blank image width
	public void Init(string fontName, string content, Hashtable Para) {
		this.fontName = fontName;
		//get Fonts attribute
		if(Para.ContainsKey(Fonts_OffX)) 		offX 	= 	(float) Para[Fonts_OffX];
		if(Para.ContainsKey(Fonts_OffY)) 		offY 	= 	(float) Para[Fonts_OffY];
		if(Para.ContainsKey(Fonts_FontWidth)) 	fontWidth= 	(float) Para[Fonts_FontWidth];
		if(Para.ContainsKey(Fonts_RowWidth)) 	rowWidth = 	(float) Para[Fonts_RowWidth];
		if(Para.ContainsKey(Fonts_RowHeight)) 	rowHeight= 	(float) Para[Fonts_RowHeight];
		if(Para.ContainsKey(Fonts_Align)) 		align 	= 	(int)   Para[Fonts_Align];
		if(Para.ContainsKey(Fonts_SortLayer)) 	sortLayer = (string) Para[Fonts_SortLayer];
		if(Para.ContainsKey(Fonts_SortId))		sortId	=	(int)   Para[Fonts_SortId];
		if(Para.ContainsKey(Fonts_Scale)) 		scale 	= 	(float) Para[Fonts_Scale];
		if(Para.ContainsKey(Fonts_FontMode))	fontMode = 	(string) Para[Fonts_FontMode];
		if(Para.ContainsKey(Fonts_BlankIndex))	blankIndex = (int)  Para[Fonts_BlankIndex];
		if(Para.ContainsKey(Fonts_BlankWidth))	blankWidth = (float) Para[Fonts_BlankWidth];

		initX = CoordinateSystem.UnityXToFlashX(transform.position.x * 100);
		initY = CoordinateSystem.UnityYToFlashY(transform.position.y * 100);
		// Uppercasing lets lower-case text match the upper-case default set.
		content = content.ToUpper();

		int strLength = content.Length;
		float rowCurrWidth = 0;
		float rowCurrHeight = 0;
		int currRow = 0;
		ArrayList rows = new ArrayList();
		ArrayList rowArr = new ArrayList();
		int i = 0;
		for (i = 0; i < strLength; i++) {
			char currChar = content[i];
			// '@' forces a new row. An empty row isn't stored, and rows are placed by list
			// position, so "A@@B" gives two adjacent rows with no gap.
			if (currChar.Equals('@')) {
				rowCurrWidth = 0;
				currRow ++;
				if(rowArr.Count > 0) {
					rows.Add(rowArr);
					rowArr = new ArrayList();
				}
				continue;
			}
			int index = fontMode.IndexOf(currChar);
			FontUO fUO ;
			if(index ==-1) {
				print("ERROR========== CHAR NO FIND!!!");
				fUO = new FontUO(blankIndex,GetFontWidth(blankIndex));
			}else {
				fUO = new FontUO(index,GetFontWidth(index));
			}
			
			rowArr.Add(fUO);
			rowCurrWidth = rowCurrWidth + fUO.width;
			
			// FontWidth keeps the largest running row width seen and isn't reset between Init
			// calls on the same object.
			if(FontWidth < rowCurrWidth) {
				FontWidth = rowCurrWidth;
			}

			// The check comes after the glyph is added, so a row ends with the glyph that reaches
			// rowWidth and may run past it. With rowWidth 420 and 30-pixel glyphs the row breaks
			// after the 14th glyph, even inside a word.
			if(rowCurrWidth >= rowWidth) {
				rowCurrWidth = 0;
				currRow ++;
				rows.Add(rowArr);
				rowArr = new ArrayList();
			}
		}
		if(rowArr.Count > 0) {
			rows.Add(rowArr);
			rowArr = new ArrayList();
		};
		i= 0;
		for (i = 0; i < rows.Count; i++) {
			SetRowFont(i,rows[i] as ArrayList);
		}
	}
	//current Fonts MaxWidth
	public float FontWidth{
		get {return maxWidth;}
		set {maxWidth = value;}
	}
	private float maxWidth = 0;
	//set one row font
	private void SetRowFont(int row, ArrayList Arrs) {
		float currOffX = offX;
		// Rows are centred in rowHeight bands: with rowHeight 25 and offY 0, row 0 sits 12.5 and
		// row 1 sits 37.5 from this object's y.
		float currOffY = offY + rowHeight/2 + row*rowHeight;
		int i=0;
		int length = Arrs.Count;
		float totalWidth = 0;
		ArrayList tmpArr = new ArrayList();
		//set rowString
		for (i = 0; i < length; i++) {
			FontUO fUO = Arrs[i] as FontUO ;
			GameObject tmpGame = Instantiate(GetFontType(fUO.index))as GameObject;
			if(!sortLayer.Equals(string.Empty)) {
				tmpGame.renderer.sortingLayerName = sortLayer;
				tmpGame.renderer.sortingOrder =sortId;
			}
			if(scale!=1) {
				tmpGame.transform.localScale = new Vector3(scale,scale,scale);
			}
			tmpGame.transform.parent = transform;
			// Advancing half a width before and after placing centres each glyph: widths 20 and 30
			// are centred at 10 and 35, and the row is 50 wide.
			currOffX = currOffX + fUO.width/2;
			tmpGame.transform.position = new Vector3(CoordinateSystem.FlashXToUnityX(initX + currOffX)/100,CoordinateSystem.FlashYToUnityY(initY + currOffY)/100,0);
			currOffX = currOffX + fUO.width/2;
			totalWidth += fUO.width;
			tmpArr.Add(tmpGame);
		}
		//align
		if(align == alignCenter) {
			float alignOffsetX = (totalWidth/2) / 100;
			i=0;
			for(i = 0; i < length; i ++) {
				GameObject tmpGame = tmpArr[i] as GameObject;
				tmpGame.transform.position = new Vector3(tmpGame.transform.position.x - alignOffsetX ,tmpGame.transform.position.y ,tmpGame.transform.position.z);
			}
		}else if(align==alignRight) {
			float alignOffsetX = totalWidth / 100;
			i=0;
			for(i = 0; i < length; i ++) {
				GameObject tmpGame = tmpArr[i] as GameObject;
				tmpGame.transform.position = new Vector3(tmpGame.transform.position.x - alignOffsetX ,tmpGame.transform.position.y ,tmpGame.transform.position.z);
			}
		}
		tmpArr = null;
	}
	private float GetFontWidth(int index) {
		// Every width is multiplied by scale so that spacing matches the scaled glyphs.
		if(index == blankIndex) 	return blankWidth*scale;
		// Names other than font1 and font2 use fontWidth for every glyph and take prefabs from
		// fontList.
		if(fontName.Equals("font1")) {
			if(widthList[index]!=0) return widthList[index]*scale;
			else					return fontWidth*scale;
		} else if(fontName.Equals("font2")) {
			if(width2List[index]!=0) return width2List[index]*scale;
			else					 return fontWidth*scale;
		} else {
			return fontWidth*scale;
		}
	}
	private GameObject GetFontType(int index) {
		if(fontName.Equals(	"font1")){
			return fontList[index];
		}else if(fontName.Equals("font2")) {
			return font2List[index];
		}else {
			return fontList[index];
		}
	}
	
}
