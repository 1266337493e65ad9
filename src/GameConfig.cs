public class GameConfig {
	public static int IPHONE = 1;
	public static int ANDROID = 2;
	public static int PORTRAIR = 0;
	public static int LANDSCAPE = 1;
	public static int SCREENALIGNCENTER = 1;
	
	//sound ids, as SoundManage.PlaySound numbers them
	public static int ButtonClip = 1;
	public static int newhighsClip = 2;
	public static int GameOverClip = 3;
	public static int LevelCearClip = 4;
	public static int StarsClip = 5;//first of the three star sounds: 5, 6, 7
	public static int PressFruitClip = 8;
	public static int SCancelClip = 9;
	public static int LinkUpClip = 10;
	public static int HintClip = 11;
	public static int FrushClip = 12;
	
	//gems
	public static int SIGNINGEMNUM = 2;
	public static int GEMNUM = 0;
	public static bool GEMCHANGE = false;
	public static int Search_UseNum = 1;
	public static int Frush_UseNum = 1;
	
	//earning gems by trying an app
	public static bool openEarn = false;
	public static bool canEarn = false;
	public static int opentime = 0;
	public static int earnGems = 5;
}
