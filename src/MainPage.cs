/*
 * Runs one level of a tile-matching board. OnInit builds the Games model from the level's map,
 * creates one Fruit per occupied cell under mArea and starts the timer; mousePressHandler then
 * links tiles through games.kyodai, scoring combos and drawing link lines. FruitArrs mirrors
 * kyodai.map by [row, col] and must be kept in step whenever tiles are removed or reshuffled. The
 * flags isPause, Suffering, Searching and GameisEnd, plus a non-empty LineArrs, gate input, tools
 * and the shop. The shop and pause windows pause the timer and hide mArea until their close
 * methods undo that, while end windows hide mArea and set GameisEnd.
 */
using UnityEngine;
using System.Collections;

public class MainPage : PageInterface
{
	//link
	public NoMoreLink NoMoreLink_link;
	public Fruit Fruit_link;
	
	public GameFonts Fonts_link;
	public Sprite EmptySprite_link;
	public newRecordWin newRecord_link;  
	private newRecordWin newRecordObj;
	
	public GameScoreScript ScoreNum;
	public GameScoreScript Gem_num;
	public GameTimer gameTimer;
	
	public TextTip TextTip_link;
	
	public GameButton ShopButtom;
	public GameButton FrushButtom;
	public GameButton SearchButtom; 
	public GameButton PausedButtom;
	
	public Shop Shop_link;
	private Shop ShopObj;
	
	public PopScore_style PopScore_Link;
	
	public PausedWin PausedWin_link;
	private PausedWin PausedWin_Obj;
	
	public GameOverWin GameOverWin_link;
	private GameOverWin GameOverWin_obj;
	
	public LevelCompleteWin LevelCompleteWin_link;
	private LevelCompleteWin LevelCompleteWin_Obj;
	
	private Sprite mArea;
	
	private Games games;
	
	private Fruit currentM;
	/// <summary>
	/// When true, a matching pair is removed even if getPoints finds no connecting path.
	/// </summary>
	private bool crossAble;

	private Arrays FruitArrs;
	/// <summary>
	/// Active LineEffect objects; while it holds any, tools and the shop are refused, and draw
	/// keeps ScreenAdaptation.CanDraw on.
	/// </summary>
	private ArrayList LineArrs;
	
	
	/// <summary>
	/// Time.time of the last successful match, used by effect to decide whether the next match
	/// continues a combo.
	/// </summary>
	private float lastTime;
	
	/// <summary>
	/// Per-tile combo value: 2 after a break, doubled for each match within one second, capped at
	/// 16.
	/// </summary>
	private int dScore;
	
	private bool Suffering;
	/// <summary>
	/// Number of tiles still moving after a reshuffle; SufferComplete counts it down.
	/// </summary>
	private int SufferNum;
	
	private bool Searching;
	
	private bool GameisEnd;
	
	private bool isPause;
	
	private int _score;
	private int BeforeScore;
	private int _HighScore;
	private int BeforeHighScore;
	/// <summary>
	/// Set once a record has been announced, or at the first score gain when the level had no
	/// stored best, so the banner shows at most once per run.
	/// </summary>
	private bool newRecord;
	
	private int _level;
	
	public MainPage()
	{
	}
	
	private int level
	{
		get{
			return _level;
		}
		set{
			_level = value;
		}
	}

	public int HighScore
	{
		get
		{
			return _HighScore;
		}
		
		set
		{
			_HighScore = value;
		}
	}
	
	public int score
	{
		get
		{
			return _score;
		}
		// Keeps the previous value so the display can tween by the difference; the tween step is a
		// thirtieth of the gain but at least 10, so a gain of 600 steps by 20 and a gain of 4
		// steps by 10.
		set{
			BeforeScore = _score;
			_score = value;
			
			int addCount = (_score - BeforeScore) / 30;
			if(addCount < 10){
				addCount = 10;
			}
			
			Hashtable para = new Hashtable();
  			para.Add("addNum", addCount);
			ScoreNum.TweenToNumber(_score - BeforeScore, para);
			// If the stored best is 0, the flag is set first, so no banner appears. Otherwise, the
			// first time the score passes the best, HighScore follows it and showNewRecord runs;
			// later gains only raise HighScore.
			if(_score > HighScore){
				if(!newRecord){
					if(HighScore == 0){
						newRecord = true;
					}
					HighScore = _score;
					if(!newRecord){
						showNewRecord();
					}
				}
				else{
					HighScore = _score;
				}
			}
		}
	}
	
	/// <summary>
	/// The flag is set before instantiating, so repeated calls return early and only one banner is
	/// created.
	/// </summary>
	public void showNewRecord(){
		if(newRecord){
			return;
		}
		newRecord = true;
		
		if(newRecordObj == null){
			newRecordObj = Instantiate(newRecord_link) as newRecordWin;
			newRecordObj.transform.parent = transform;
			newRecordObj.Game = this;
			newRecordObj.init();
		}
	}
	
	/// <summary>
	/// Called back from newRecordWin when its window goes out; disposes it and drops the reference.
	/// </summary>
	public void closeNewRecord(){
		if(newRecordObj != null){
			newRecordObj.Dispose();
			newRecordObj = null;
		}
	}
	
	private void Start()
	{
		Adaptation();
	}
	
	public void Adaptation()
	{
		// The shop button is offered only when gems can be earned and CheckEarnTime allows it;
		// ShowShopWin treats a hidden button as the not-enough-gems case.
		if(GameData.earn_gem == 0 || !GameData.CheckEarnTime())
		{
			ShopButtom.gameObject.SetActive(false);
		}
		
		// Shifts the board vertically: half of clip_height, scaled by 100 and floored, is taken
		// from 120.
		Maps.offy = 120 - Mathf.FloorToInt(ScreenAdaptation.clip_height / 2 * 100);
		
		base.Adaptation();
	}
	
	public void OnInit(GameControl game,int PAGE_INDEX,Hashtable Para)
	{
		if(!init)
		{
			PageName = "MainPage";
			
			init = true;
			
			base.OnInit(game,PAGE_INDEX);
			
			ScreenAdaptation.Page = this;
			
			// ScoreNum is initialised before score is assigned, because the score setter tweens
			// it.
			ScoreNum.init();
			
			Gem_num.init();
			Gem_num.TweenToNumber(GameConfig.GEMNUM, null);
			
			gameTimer.init();
			
			gameTimer.Game = this;

			GameisEnd = false;
			SufferNum = 0;
			Searching = false;
			
			Suffering = false;
			
			isPause = false;
			
			score = 0;
			// Para must hold a boxed int under "LevelNum"; the unboxing cast throws otherwise.
			level = (int)Para["LevelNum"];
			HighScore = GameData.getScoreOflevel(level);
			
			LineArrs = new ArrayList();
			
			games = new Games(this);
			games.map = Maps.getMap(level);
			// Levels beyond typeNumArr use 4 tile types; otherwise level N reads entry N-1.
			if(level > Maps.typeNumArr.Count){
				games.typeNum = 4;
			}
			else
				games.typeNum = (int)Maps.typeNumArr[level - 1];
			
			// Every five levels share one time entry: levels 1-5 read index 0, levels 6-10 index
			// 1.
			games.time = (int)Maps.timeArr[(level - 1) / 5];
			
			// mArea is the parent of every Fruit, so hiding it hides the whole board while windows
			// are open.
			mArea = Instantiate(EmptySprite_link) as Sprite;
			
			addChild(mArea,true);
			
			// games.init must run before InitView, which reads kyodai's rows, cols and map.
			games.init();
			
			InitView();
			
			gameTimer.start(games.time, 1000, games.time);
			
			ShopButtom.addEventListener(Event.EVENT_MOUSE_UP, ShowShopWin);
			FrushButtom.addEventListener(Event.EVENT_MOUSE_UP, FrushBoardHandle);
			SearchButtom.addEventListener(Event.EVENT_MOUSE_UP, SearchHandle);
			PausedButtom.addEventListener(Event.EVENT_MOUSE_UP, PausedHandle);
		}
	}
	
	public void ShowShopWin()
	{
		// Shows the not-enough-gems tip when earning is off or the shop button is hidden;
		// TryUseTool relies on this when gems run short.
		if(GameData.earn_gem == 0 || !ShopButtom.gameObject.activeSelf)
		{
			Control.Sound.PlaySound(GameConfig.ButtonClip, 1, 0);
			
			Hashtable para = new Hashtable();
			para.Add("offY",-13f);
			para.Add("rowWidth", 480f);
			para.Add("fontWidth", 17f);
			para.Add("sortLayer", "win");
			para.Add("sortId", 21);
			para.Add("align", Fonts.alignCenter);
			
			ShowTxtTip("font1", "Diamond is Not enough", para);
		}
		else
		{
			// Opens the shop only when the game is not paused, no link lines are still drawing and
			// no reshuffle is in progress.
			if((!isPause && LineArrs!=null && LineArrs.Count == 0 && !Suffering) == false)
			{
				print("ShowShopWin=======2222==" + Suffering);
				return;
			}
			mArea.visible = false;
			isPause = true;
			gameTimer.pause();
			ShopObj = Instantiate(Shop_link) as Shop;
			ShopObj.transform.parent = transform;
			ShopObj.Game = this;
			ShopObj.init();
		}
	}
	
	public void CloseShopWin(string Type)
	{
		ShopObj.Dispose();
		ShopObj = null;
		
		isPause = false;
		gameTimer.unPause();
		mArea.visible = true;
		
		// The "app" result marks an earn session as open, so OnApplicationPause can reward the
		// player on return; on iPhone with enableTuijian() it calls viewTuijianApp, otherwise
		// GameData.ShowMoreGame.
		if(Type.Equals("app"))
		{
			GameConfig.openEarn = true;
			if(GameData.Platform == GameConfig.IPHONE && enableTuijian()){
				viewTuijianApp();
			}
			else{
				GameData.ShowMoreGame();
			}
		}
	}
	
	public void ShowTxtTip(string fontName,string txtstr,Hashtable Para)
	{
		// Only one tip exists at a time; requests are dropped while a window with TipWindowId is
		// present.
		if(!WindowsBase.Contain(WindowsBase.TipWindowId))
		{
			TextTip MyTip = Instantiate(TextTip_link) as TextTip;
			addChild(MyTip,false);
			MyTip.Id = WindowsBase.TipWindowId;
			MyTip.init(fontName,txtstr,Para);
		}
	}
	
	public void PausedHandle()
	{
		if(!isPause && !Suffering && !GameisEnd)
		{
			Control.Sound.PlaySound(GameConfig.ButtonClip, 1, 0);
			
			mArea.visible = false;
			isPause = true;
			gameTimer.pause();
			PausedWin_Obj = Instantiate(PausedWin_link) as PausedWin;
			PausedWin_Obj.Game = this;
			addChild(PausedWin_Obj,true);
			PausedWin_Obj.init(level);
		}
	}
	
	public void ClosePaused(string Type)
	{
		if(PausedWin_Obj != null)
		{
			PausedWin_Obj.Dispose();
			PausedWin_Obj = null;
		}
		
		// "resume" restores the timer and board; "menu" leaves the page; any other value only
		// closes the window and leaves the game paused.
		if(Type.Equals("resume"))
		{
			isPause = false;
			gameTimer.unPause();
			mArea.visible = true;
		}
		else if(Type.Equals("menu"))
		{
			Control.BackToPage(GameControl.MENU_INDEX, null);
		}
	}

	public bool CanPress()
	{
		if(isPause || Suffering || GameisEnd)
		{
			return false;
		}
		return true;
	}
	
	public bool TryUseTool(string Name)
	{
		// Refused while paused, while lines draw, during a reshuffle, while a hint shows, or after
		// the end; && binds tighter than ||, so the LineArrs test forms one condition.
		if(isPause || LineArrs!=null && LineArrs.Count > 0 || Suffering || Searching || GameisEnd)
		{
			return false;
		}
		// On success the cost is deducted, saved and shown, and true is returned. With too few
		// gems the shop or tip opens and false is returned, as it is for any other name.
		if(Name.Equals("Search"))
		{
			if(GameConfig.GEMNUM >= GameConfig.Search_UseNum)
			{
				GameConfig.GEMNUM -= GameConfig.Search_UseNum;
				GameData.SaveGemNum (true);
				Gem_num.TweenToNumber(GameConfig.GEMNUM, null);
				return true;
			}
			else
			{
				ShowShopWin();
			}
		}
		else if(Name.Equals("Frush"))
		{
			if(GameConfig.GEMNUM >= GameConfig.Frush_UseNum)
			{
				GameConfig.GEMNUM -= GameConfig.Frush_UseNum;
				GameData.SaveGemNum (true);
				Gem_num.TweenToNumber(GameConfig.GEMNUM, null);
				return true;
			}
			else
			{
				ShowShopWin();
			}
		}
		return false;
	}
	
	public void SearchHandle()
	{
		if(TryUseTool("Search"))
		{
			Control.Sound.PlaySound(GameConfig.HintClip, 1, 0);
			
			ArrayList pArr = games.kyodai.GetHelpArr(false);
			// GetHelpArr gives row and column of two matching tiles; any negative entry means no
			// hint, and the gems stay spent.
			if((int)pArr[0] >= 0 && (int)pArr[1] >= 0 && (int)pArr[2] >= 0 &&(int)pArr[3] >= 0)
			{
				// Searching keeps the highlight until the next press, which clears it in
				// mousePressHandler.
				Searching = true;
				gameTimer.addTime(1f);
				
				var m = FruitArrs[(int)pArr[0],(int)pArr[1]] as Fruit;
				var m2 = FruitArrs[(int)pArr[2],(int)pArr[3]] as Fruit;
				if(m != null && m2 != null)
				{
					m.select();
					m2.select();
				}
				else
				{
					print("error=====SearchHandle=======================");
				}
			}
		}
	}
	
	public void FrushBoardHandle()
	{
		// Reshuffling needs more tiles left than typeNum + 4, so with 4 types at least 9 must
		// remain; otherwise a tip shows and no gems are spent.
		if(games.kyodai.GetLeftsTile() > games.typeNum + 4 )
		{
			if(TryUseTool("Frush"))
			{
				Control.Sound.PlaySound(GameConfig.FrushClip, 1, 0);
				gameTimer.addTime(1f);
				onDisorder();
			}
			return;
		}
		Hashtable para = new Hashtable();
		para.Add("offY",-13f);
		para.Add("rowWidth", 480f);
		para.Add("fontWidth", 17f);
		para.Add("sortLayer", "win");
		para.Add("sortId", 21);
		para.Add("align", Fonts.alignCenter);
		
		ShowTxtTip("font1", "No need to Reorder", para);
	}

	public void InitView()
	{
		// FruitArrs is indexed [row, col] like kyodai.map, while Fruit.init takes the column
		// first; a cell value above 0 is the tile's type.
		FruitArrs = new Arrays(games.kyodai.rows, games.kyodai.cols, null);
		int i = 0;
		int j = 0;
		for(i=0; i<games.kyodai.rows; i++){
			for(j=0; j<games.kyodai.cols; j++){
				if((int)(games.kyodai.map[i,j]) > 0){
					var  m = Instantiate(Fruit_link) as Fruit;
					m.Game = this;
					m.name = "m" + i +"_" + j;
					
					mArea.addChild(m,true);
					m.init(j,i,(int)games.kyodai.map[i,j]);
					FruitArrs[i,j] = m;
				}
			}
		}	
	}
	
	public void ShowGameWinHandle()
	{
		if(!GameisEnd)
		{
			Control.Sound.PlaySound(GameConfig.LevelCearClip, 1, 0);
			gameTimer.pause();
			mArea.visible = false;
			isPause = true;
			GameisEnd = true;
			// Each remaining time unit is worth 10 points, so 12 left adds 120 through the score
			// setter.
			int leftTimerToScore = gameTimer.getLefTime() * 10;
			score += leftTimerToScore;
			int starNum = gameTimer.getStarNum();
			// A cleared level always records at least one star.
			if(starNum < 1){
				starNum = 1;
			}
			GameData.SaveLeveStarAndScore(level,starNum,score);
			int bestLevelScore = GameData.getScoreOflevel(level);
			LevelCompleteWin_Obj = Instantiate(LevelCompleteWin_link) as LevelCompleteWin;
			LevelCompleteWin_Obj.Game = this;
			addChild(LevelCompleteWin_Obj,true);
			LevelCompleteWin_Obj.init(level, leftTimerToScore, score, bestLevelScore, starNum);
		}
	}
	
	public void LevelComplete_Out()
	{
		if(LevelCompleteWin_Obj != null)
		{
			LevelCompleteWin_Obj.Dispose();
			LevelCompleteWin_Obj = null;
		}
		Control.BackToPage(GameControl.LEVEL_INDEX, null);
	}
	
	public void ShowGameOver(string TitleName)
	{
		// GameisEnd lets only one win or game-over window ever open.
		if(!GameisEnd)
		{
			Control.Sound.PlaySound(GameConfig.GameOverClip, 1, 0);
			mArea.visible = false;
			isPause = true;
			GameisEnd = true;
			GameOverWin_obj = Instantiate(GameOverWin_link) as GameOverWin;
			GameOverWin_obj.Game = this;
			addChild(GameOverWin_obj,true);
			GameOverWin_obj.Init(level ,TitleName, level);
		}
	}
	
	public void CloseGameOverHandle(string Type)
	{
		if(GameOverWin_obj != null)
		{
			GameOverWin_obj.Dispose();
			GameOverWin_obj = null;
		}
		Control.BackToPage(GameControl.LEVEL_INDEX, null);
	}
	
	public void onDisorder()
	{
		if(games.kyodai != null)
		{
			SufferNum = 0;
			// disorder rearranges kyodai.map and reports whether a matchable pair exists; with
			// none, the game ends and no tile moves.
			bool hasPair = games.kyodai.disorder();
			if(!hasPair)
			{
				ShowGameOver("game over");
				return;
			}
			ArrayList newArr = new ArrayList();
			ArrayList oldFruitArr = new ArrayList();
			int i = 0;
			int j = 0;
			// Collects, in row-major order, each occupied cell of the new map and each old Fruit
			// found at those cells; SufferNum counts the cells.
			for(i=0; i<games.kyodai.rows; i++){
				for(j=0; j<games.kyodai.cols; j++){
					if((int)games.kyodai.map[i,j] > 0){
						SufferNum++;
						newArr.Add(new OrderUO(i,j,(int)games.kyodai.map[i,j]));
						var m = FruitArrs[i,j] as Fruit;
						if(m == null){
							print("=error====onDisorder=====" + i + "==" + j);
						}
						else{
							oldFruitArr.Add(m);
						}
					}
				}
			}
			// Input and the timer stay blocked until SufferComplete has been called SufferNum
			// times.
			if(SufferNum > 0){
				gameTimer.pause();
				Suffering = true;
			}
			
			FruitArrs = new Arrays(games.kyodai.rows, games.kyodai.cols,null);
			
			// Each old Fruit takes the first unused new cell of its type, which is then removed.
			// For example, with new cells (0,0,a), (0,1,b) and (1,0,a), the first a-fruit moves to
			// (0,0) and the next to (1,0).
			while(oldFruitArr.Count > 0 )
			{
				Fruit m = oldFruitArr[0] as Fruit;
				oldFruitArr.RemoveAt(0);
				int orderIndex = GetMOrderId(newArr,m.type);
				if(orderIndex == -1){
					print("=error====onDisorder==2222==="+oldFruitArr.Count );
				}
				else{
					OrderUO uo = newArr[orderIndex] as OrderUO;
					newArr.RemoveAt(orderIndex);
				
					m.ChangeToPostion(uo.row,uo.col);
					FruitArrs[uo.row,uo.col] = m;
				}
			}
		}
	}
	
	public void SufferComplete()
	{
		SufferNum --;
		if(SufferNum <= 0)
		{
			gameTimer.unPause();
			Suffering = false;	
		}
	}
	
	/// <summary>
	/// Linear search returning the index of the first entry with the given type, or -1 when none
	/// matches.
	/// </summary>
	public int GetMOrderId(ArrayList Arys,int type)
	{
		for(int i=0; i<Arys.Count; i++)
		{
			OrderUO uo = Arys[i] as OrderUO;
			if(uo.type == type)
			{
				return i;
			}
		}
		return -1;
	}

	public void mousePressHandler(Fruit target_mc)
	{
		if(!CanPress()){
			return;
		}
		// Any press while a hint shows first unhighlights the hint pair, fetched again from
		// GetHelpArr(true).
		if(Searching){
			Searching = false;
			ArrayList pArr = games.kyodai.GetHelpArr(true);
			var m = FruitArrs[(int)pArr[0],(int)pArr[1]] as Fruit;
			var m2 = FruitArrs[(int)pArr[2],(int)pArr[3]] as Fruit;
			if(m != null && m2 != null)
			{
				m.unselect();
				m2.unselect();
			}
			else
			{
				print("error=====mousePressHandler=======Searching================");
			}
		}
		// With no selection, the tile is selected; the same tile again cancels; a different tile
		// tries to link the pair.
		if(currentM == null)
		{
			currentM = target_mc;
			Control.Sound.PlaySound(GameConfig.PressFruitClip, 1, 0);
			target_mc.select();
			
		}
		else if(currentM == target_mc)
		{
			currentM.unselect();
			currentM = null;
			
			Control.Sound.PlaySound(GameConfig.SCancelClip, 1, 0);
		}
		else if(games.kyodai.equal(target_mc.col,target_mc.row,currentM.col,currentM.row) )
		{
			ArrayList points = games.kyodai.getPoints(target_mc.col,target_mc.row,currentM.col,currentM.row);
			if(crossAble || points.Count > 0)
			{
				Control.Sound.PlaySound(GameConfig.LinkUpClip, 1, 0);
				// The model is updated first, effect reads both tiles' positions before Remove,
				// and FruitArrs is cleared so later lookups find nothing there.
				games.kyodai.remove(target_mc.col,target_mc.row,currentM.col,currentM.row);
				effect(currentM,target_mc,points);
				
				FruitArrs[target_mc.row,target_mc.col] = null;
				FruitArrs[currentM.row,currentM.col] = null;
				
				target_mc.Remove();
				currentM.Remove();
				
				// An empty board wins the level; otherwise the no-more window opens when check
				// finds no pair left.
				if(games.kyodai.isEnd())
				{
					ShowGameWinHandle();
				}
				else if(!games.kyodai.check())
				{
					ShowNoMoreWin();
				}
				
				currentM = null;
			}
			else
			{
				// A failed link costs time and breaks the combo, and the second tile becomes the
				// new selection.
				error();
				currentM.unselect();
				currentM = target_mc;
				target_mc.select();
				Control.Sound.PlaySound(GameConfig.PressFruitClip, 1, 0);
			}
		}
		else
		{
			error();
			currentM.unselect();
			currentM = target_mc;
			target_mc.select();
			Control.Sound.PlaySound(GameConfig.PressFruitClip, 1, 0);
		}
	}
	
	public void ShowNoMoreWin()
	{
		// Suffering and the paused timer block input while this window shows.
		Suffering = true;
		
		gameTimer.pause();
		
		NoMoreLink link = Instantiate(NoMoreLink_link) as NoMoreLink;
		link.Game = this;
		addChild(link,true);
		link.init();
	}
	
	public void effect(Fruit currentM,Fruit target_mc,ArrayList points)
	{
		if(LineArrs == null){
			LineArrs = new ArrayList();
		}
		var crtTime = Time.time;
		// A match within one second doubles dScore up to 16, else it restarts at 2; the score
		// rises by dScore * 2, so a fast chain adds 4, 8, 16, 32, 32.
		if(crtTime - lastTime < 1)
		{
			dScore *= 2;
			if(dScore > 16)
			{
				dScore = 16;
			}
		}
		else
		{
			dScore = 2;
		}
		score += dScore * 2;
		
		lastTime = crtTime;
		
		gameTimer.addTime(1);
		
		PopScoreHandle(currentM.x,currentM.y,dScore);
		PopScoreHandle(target_mc.x,target_mc.y,dScore);
		ScreenAdaptation.CanDraw = true;
		Arrays arr = new Arrays(points);
		
		// Three entries share one path, so draw renders it once per entry on each call.
		LineArrs.Add(new LineEffect(arr));
		LineArrs.Add(new LineEffect(arr));
		LineArrs.Add(new LineEffect(arr));
	}
	
	public void PopScoreHandle(float xx,float yy,int tScore)
	{
		PopScore_style pop_Obj = Instantiate(PopScore_Link) as PopScore_style;
		pop_Obj.init(tScore);
		addChild(pop_Obj,false);
		pop_Obj.SetFlashPostion(xx, yy);
	}
	
	/// <summary>
	/// Draws each active line and drops entries after more than 15 draws; i-- keeps the loop on the
	/// entry that slides into the freed index. With none left, CanDraw is switched off.
	/// </summary>
	public void draw()
	{
		if(LineArrs.Count > 0)
		{
			for(int i=0; i<LineArrs.Count; i++)
			{
				LineEffect le = LineArrs[i] as LineEffect;
				
				if(le.DrawTimes > 15)
				{
					LineArrs.RemoveAt(i);
					i--;
					le.Dispose();
					le = null;
				}
				else
				{
					le.draw();
				}
			}
		}
		else
		{
			ScreenAdaptation.CanDraw = false;
		}
	}
	
	public void error()
	{
		// Breaks the combo so the next match starts again at 2, and takes one unit off the timer.
		lastTime = 0;
		dScore = 2;
		
		gameTimer.subTime(1);
	}
	
	/// <summary>
	/// Disposes each Fruit still on an occupied cell, then the model; LineArrs becomes empty rather
	/// than null, so its count checks keep working.
	/// </summary>
	public void Clear()
	{
		int i = 0;
		int j = 0;
		for(i=0; i<games.kyodai.rows; i++){
			for(j=0; j<games.kyodai.cols; j++){
				if((int)games.kyodai.map[i,j] > 0){
					var m = FruitArrs[i,j] as Fruit;
					if(m != null){
						m.Dispose();
					}
				}
			}
		}
		
		games.Dispose();
		games = null;
		FruitArrs = null;
		LineArrs = new ArrayList();
	}
	
	public void Dispose()
	{
		// ScreenAdaptation.Page is cleared so it no longer points at this page during teardown.
		ScreenAdaptation.CanDraw = false;
		ScreenAdaptation.Page = null;
		
		Clear();
		
		base.Dispose();
		Destroy(base.gameObject);
	}
	
	void OnApplicationPause(bool pauseStatus) {
		// On pause, an open earn session records its start time. On resume it is closed, and if
		// more than 15 GetTimes units passed, the earned gems are added and saved, the shop button
		// is hidden and the earn time is stored.
		if(pauseStatus){
			GameConfig.canEarn = GameData.CheckEarnTime();
			if(GameConfig.openEarn && GameConfig.canEarn)
			{
				GameConfig.opentime = publicMethods.GetTimes();
			}
		}
		else{
			if(GameConfig.openEarn && GameConfig.canEarn)
			{
				GameConfig.openEarn = false;
				if (publicMethods.GetTimes () - GameConfig.opentime > 15) {
					ShopButtom.gameObject.SetActive(false);
					GameConfig.GEMNUM += GameConfig.earnGems;
					GameData.SaveGemNum (true);
					Gem_num.TweenToNumber(GameConfig.GEMNUM, null);
					GameData.SaveEarnTime();
				}
			}
		}
    }
}
