/*
 * Keeps the game's shared state in static fields and moves it between PlayerPrefs, the per-level
 * star and score lists, and a platform bridge. InitAry sets up the leaderboard lists and the
 * design resolution. InitGameData then reads saved values, rebuilds the level lists from
 * "|"-separated strings, picks the current and unlocked level, and calls into the Android or
 * iPhone interface. Level results go through SaveLeveStarAndScore into PlayerPrefs, and after five
 * score improvements they go to SaveDataToServer. Most remaining methods cast GameInterface to the
 * class that matches Platform and forward the call.
 */
using UnityEngine;
using System.Collections;
public class GameData : MonoBehaviour
{
    /// <summary>
    /// Platform bridge: the methods below cast it with "as" to AndroidInterface or IphoneInterface
    /// according to Platform, so its real type must match Platform, or the cast yields null and the
    /// forwarded call throws.
    /// </summary>
    public static PhoneInterface GameInterface;
   // 0-time,1-score
    public static int levelMode_Index;
    /// <summary>
    /// 1-single,2-double
    /// </summary>
    public static int LeaderNum = 1;
    /// <summary>
    /// Cached best score per leaderboard slot, sized by LeaderNum in InitAry; getHighScore and the
    /// two-argument saveHighSore only ever raise an entry.
    /// </summary>
    public static ArrayList HIGHSCORE;
    public static int scoreMode_Index = 1;
    public static bool music = true;
    public static bool sound = true;
    public static float Step = 10;
    /// <summary>
    /// Chooses which bridge class the forwarding methods cast to; InitAry overwrites this with
    /// ANDROID.
    /// </summary>
    public static int Platform = GameConfig.ANDROID;
    // 0-unity,1-ios,2-and
    public static string more_url = "https://itunes.apple.com/us/artist/sample-developer/id000000000";
    public static string develop_Name = "sample-developer";
    public static string ServerHost = "http://www.gameserver.example/";
    public static string tujian_icon = string.Empty;
    public static string tujian_appId = string.Empty;
    public static string Phone_UUID = string.Empty;
    public static string PhoneRatio = string.Empty;
    public static bool canRequest = true;
    public static int update_time_cha = 1;
    public static int appId = 30;
    public static bool needUpdateOnline = true;
    public static float GameVersion = 1.01f;
    //iad-1,其他无iad
    public static int IAd_Show = 1;
    public static string IAd_Unit = string.Empty;
    public static string IAd_InterId = string.Empty;
    public static string Phone_Name = string.Empty;
    public static string UserEmails = string.Empty;
    public static string RateAppId = string.Empty;
    /// <summary>
    /// Per leaderboard slot, the mode value; getHighScore compares it with levelMode_Index to
    /// decide between summing level scores and reading the stored "HIGHSCORES_" value.
    /// </summary>
    public static ArrayList HighscoreType;
    public static int cmaxLevel = 1;
    public static int cmaxHint = 1;
    public static bool Init;
    /// <summary>
    /// Chance out of ten for the iPhone interstitial: ShowInterstitial shows it when
    /// Random.Range(0, 10) &lt; rate, so 5 gives half the calls, 0 none and 10 all.
    /// </summary>
    public static int InterAd_rate = 5;
    public static int web_config_version = 1;
    public static string flowtujian_icon = string.Empty;
    public static string flowtui_appleId = string.Empty;
    public static string config_json_name = string.Empty;
    public static bool check_sign = true;
    public static bool LogSign = true;
    /// <summary>
    /// DayTimes and EarnTimes are minimum gaps between publicMethods.GetTimes values, used by
    /// CheckSignIn and CheckEarnTime.
    /// </summary>
    public static int DayTimes = 20000;
    public static int EarnTimes = 20000;
    /// <summary>
    /// Set true by CheckAndroidPackId or CheckPackageInfo; nothing in this class sets it back to
    /// false.
    /// </summary>
    public static bool VerifyGame = false;
    public static string TxtServiceHost = "http://images.example/";
    public static string ImageServiceHost = "http://images.example/";
    public static string image_Path = "images/icon/";
    public static string ConfigFilePath = "GameConfig/BasketballToss/";
    public static string ImagesFilePath = "GameImages/BasketballToss/";
    public static string packId = string.Empty;
    /// <summary>
    /// Per-level lists indexed by level minus one; they are filled by InitLevelAry or LoadGameData
    /// and padded by the ReInit methods.
    /// </summary>
    public static ArrayList levelStarAry;
    public static ArrayList SubmitHighScore;
    public static ArrayList levelScoreAry;
    public static ArrayList HintArr;
    /// <summary>
    /// One flag per leaderboard slot, raised when a level result improves and cleared by
    /// SaveDataToServer.
    /// </summary>
    public static ArrayList CanSubmitToServer;
    public static ArrayList leaderboardID;
    public static int ScreenWidth;
    public static int ScreeHeight;
    public static bool IsDebug = false;
    public static bool ShowMainAd = false;
    public static bool AdaptionMain = true;
    /// <summary>
    /// 0-PORTRAIR,1-LANDSCAPE
    /// </summary>
    public static int ScreenMode;
    public static int ScreenAlign = GameConfig.SCREENALIGNCENTER;
    public static int tuijian_Rate = 0;
    public static int update_time = 0;
    public static bool updateData;
    public static int updateVersion;
    public static int InAdShow;
    public static int showhelp;
    public static int logTime;
    public static int Rated;
    public static int NetAvailable;
    /// <summary>
    /// Read from the "activate" pref; a value of 0 makes InitGameData request game data from the
    /// platform.
    /// </summary>
    public static int activate_bool;
    public static int local_config_version;
    public static int earn_gem;
    /// <summary>
    /// Counts score improvements since the last server save; at 5, SaveLeveStarAndScore calls
    /// SaveDataToServer, which resets it to 0.
    /// </summary>
    public static int SaveTims;

    /// <summary>
    /// Must run before anything that indexes HIGHSCORE, HighscoreType or CanSubmitToServer, because
    /// these lists are created here.
    /// </summary>
    public static void InitAry()
    {
        if (IsDebug)
        {
            NetAvailable = 1;
        }

        // With LeaderNum at 1, the single-slot branch below runs, so HighscoreType becomes [0],
        // and HIGHSCORE, SubmitHighScore and CanSubmitToServer each get one entry.
        LeaderNum = 1;

        HighscoreType = new ArrayList();
        if (LeaderNum == 1)
        {
           
            scoreMode_Index = 0;
            // The assignment expression resets levelMode_Index to 0 and adds that 0, which makes
            // slot 0 the level-mode board that getHighScore sums from level scores.
            HighscoreType.Add(levelMode_Index = 0);
        }
        else
        {
            HighscoreType.Add(levelMode_Index = 0);
            HighscoreType.Add(scoreMode_Index = 1);
        }

        HIGHSCORE = new ArrayList();
        SubmitHighScore = new ArrayList();
        CanSubmitToServer = new ArrayList();
        // These three lists run in parallel and are indexed by leaderboard slot.
        for (int i = 0; i < LeaderNum; i++)
        {
            HIGHSCORE.Add(0);
            SubmitHighScore.Add(0);
            CanSubmitToServer.Add(false);
        }

        leaderboardID = new ArrayList();
        leaderboardID.Add(string.Empty);
        packId = "com.gameCenter.eatFruit2";

        // Portrait is fixed here, so the else branch runs: 4.8 by 8 Unity units against 480 by 800
        // design pixels, 100 pixels per unit; landscape would swap the two axes.
        ScreenMode = GameConfig.PORTRAIR;
        Platform = GameConfig.ANDROID;
        ScreenAlign = GameConfig.SCREENALIGNCENTER;
        config_json_name = "levels.txt";
        appId = 30;
        ScreenWidth = Screen.width;
        ScreeHeight = Screen.height;
        // For example, a 1080 by 1920 screen gives "1080x1920".
        PhoneRatio = Screen.width + "x" + Screen.height;
      
        if (ScreenMode == GameConfig.LANDSCAPE)
        {
            CoordinateSystem.Unity_Clip_Width = CoordinateSystem.Unity_DesignWidth = 8f;
            CoordinateSystem.Unity_Clip_Height = CoordinateSystem.Unity_DesignHeight = 4.8f;
            float TmpFlash = 800f;

            CoordinateSystem.Flash_DesignWidth = TmpFlash;
            CoordinateSystem.Flash_Clip_width = TmpFlash;
            ScreenAdaptation.width = TmpFlash;
            TmpFlash = 480f;
            CoordinateSystem.Flash_DesignHeight = TmpFlash;
            CoordinateSystem.Flash_Clip_height = TmpFlash;
            ScreenAdaptation.height = TmpFlash;
        }
        else
        {
            CoordinateSystem.Unity_Clip_Width = CoordinateSystem.Unity_DesignWidth = 4.8f;
            CoordinateSystem.Unity_Clip_Height = CoordinateSystem.Unity_DesignHeight = 8f;

            float TmpFlash = 480f;
            CoordinateSystem.Flash_DesignWidth = TmpFlash;
            CoordinateSystem.Flash_Clip_width = TmpFlash;
            ScreenAdaptation.width = TmpFlash;
            TmpFlash = 800f;
            CoordinateSystem.Flash_DesignHeight = TmpFlash;
            CoordinateSystem.Flash_Clip_height = TmpFlash;
            ScreenAdaptation.height = TmpFlash;
        }
    }

    public static void InitGameData()
    {
        // ReadIntPrefs treats a stored 0 as missing, so each of these reads returns its default
        // until a positive value has been saved.
        local_config_version = ReadIntPrefs("local_config_version", 0);
        web_config_version = ReadIntPrefs("web_config_version", 1);
        activate_bool = ReadIntPrefs("activate", 0);
        // Random.Range with ints returns 0 to 9, so the sign-in gem reward is 2 or 3 with equal
        // chance on each call.
        if (Random.Range(0, 10) < 5)
        {
            GameConfig.SIGNINGEMNUM = 2;
        }
        else
        {
            GameConfig.SIGNINGEMNUM = 3;
        }
        earn_gem = ReadIntPrefs("earn_gem", 0);
        if (IsDebug)
        {
            earn_gem = 1;
        }
        InterAd_rate = ReadIntPrefs("InterAd_rate", 5);

        showhelp = ReadIntPrefs("showhelp", 0);

        // Counts launches: the value is read, raised by one and written back, so the first launch
        // stores 1; CheckAndroidPackId below relies on this count.
        logTime = ReadIntPrefs("logTime", 0);
        logTime++;
        PlayerPrefs.SetInt("logTime", logTime);
        GameConfig.GEMNUM = ReadIntPrefs("GemNum", 0);
        if (IsDebug)
        {
            GameConfig.GEMNUM = 10;
        }
        // Phone name and e-mail are only taken from prefs when nothing has already filled them in.
        if (Phone_Name == string.Empty)
        {
            Phone_Name = ReadStringPrefs("PhoneName", string.Empty);
        }
        if (UserEmails == string.Empty)
        {
            UserEmails = ReadStringPrefs("UserEmails", string.Empty);
        }
        // A non-empty stored host replaces the built-in ServerHost.
        ServerHost = ReadStringPrefs("ServerHost", ServerHost);
        updateVersion = ReadIntPrefs("updateVersion", 0);

        update_time_cha = ReadIntPrefs("updateTimeCha", 1);
        Rated = ReadIntPrefs("Rated", 0);


        InAdShow = ReadIntPrefs("InAdShow", 0);
        IAd_Show = ReadIntPrefs("IAdShow", 1);
        IAd_Unit = ReadStringPrefs("IAdUnit", string.Empty);

        RateAppId = ReadStringPrefs("RateAppId", string.Empty);

        tujian_icon = ReadStringPrefs("tujian_icon", string.Empty);
        tujian_appId = ReadStringPrefs("tujian_appId", string.Empty);
        flowtujian_icon = ReadStringPrefs("flowtujian_icon", string.Empty);
        flowtui_appleId = ReadStringPrefs("flowtui_appleId", string.Empty);

        tuijian_Rate = ReadIntPrefs("tuijian_Rate", 0);

        // The star and score strings can raise LevelConfig.unlock_level, so they are parsed before
        // the unlock check below reads it.
        InitHintAry(ReadStringPrefs("HintString", string.Empty));
        InitLevelAry(ReadStringPrefs("levelStarString", string.Empty), "star");
        InitLevelAry(ReadStringPrefs("levelScoreString", string.Empty), "score");

        // If no level has set an unlock, play starts at level 1 with no previous level; otherwise
        // the current level jumps to the unlocked one.
        if (LevelConfig.unlock_level == -1)
        {
            LevelConfig.unlock_level = 1;
            LevelConfig.current_level = 1;
            LevelConfig.before_level = -1;
        }
        else
        {
            LevelConfig.current_level = LevelConfig.unlock_level;
        }
        // Only when "activate" reads as 0 does this ask the platform for game data, and online
        // updating is then switched off.
        if (activate_bool == 0)
        {
            if (Platform == GameConfig.ANDROID && GameInterface != null)
            {
                (GameInterface as AndroidInterface).ReadLoaclData();
                (GameInterface as AndroidInterface).RequestGameData();
            }
            else if (Platform == GameConfig.IPHONE && GameInterface != null)
            {
                (GameInterface as IphoneInterface).RequestGameData();
            }
            needUpdateOnline = false;
        }
        // The network state is asked for on every call, whatever the activation state.
        if (Platform == GameConfig.ANDROID && GameInterface != null)
        {
            (GameInterface as AndroidInterface).GetNetWorkState();
        }
        else if (Platform == GameConfig.IPHONE && GameInterface != null)
        {
            (GameInterface as IphoneInterface).GetNetWorkState();
        }

        // Runs after logTime has been raised, so the launch-count rule in CheckAndroidPackId sees
        // this launch.
        CheckAndroidPackId();

        if (check_sign)
        {
            CheckSignIn();
        }
    }

    /// <summary>
    /// Sets LogSign to false and stores the current time once at least DayTimes has passed since
    /// "LastTimes"; otherwise LogSign keeps its prior value. For example, LastTimes 100000, now
    /// 125000, DayTimes 20000: the gap of 25000 passes, and 125000 is stored.
    /// </summary>
    public static void CheckSignIn()
    {
        int LastTime = PlayerPrefs.GetInt("LastTimes");
        // A missing key reads as 0, and negatives are clamped to 0, so the gap is measured from
        // zero on first use.
        if (LastTime <= 0)
        {
            LastTime = 0;
        }
        int CurrentTime = publicMethods.GetTimes();
        if ((CurrentTime - LastTime) >= DayTimes)
        {
            PlayerPrefs.SetInt("LastTimes", CurrentTime);
            LogSign = false;
        }
    }

    /// <summary>
    /// Same gap test against EarnTimes, but it writes nothing; the caller must call SaveEarnTime
    /// after granting the reward, or the check keeps returning true.
    /// </summary>
    public static bool CheckEarnTime()
    {
        int LastTime = PlayerPrefs.GetInt("LastEarnTimes");
        if (LastTime <= 0)
        {
            LastTime = 0;
        }
        int CurrentTime = publicMethods.GetTimes();
        if ((CurrentTime - LastTime) >= EarnTimes)
        {
            return true;
        }
        return false;
    }

    public static void SaveEarnTime()
    {
        PlayerPrefs.SetInt("LastEarnTimes", publicMethods.GetTimes());
    }

    /// <summary>
    /// On Android, a stored "VerifyGame" of 1 verifies at once; otherwise the bridge is asked to
    /// check the package, and CheckPackageInfo is what sets and stores the flag on a match.
    /// Platforms other than Android are always verified.
    /// </summary>
    public static void CheckAndroidPackId()
    {
        if (Platform == GameConfig.ANDROID)
        {
            int Tmp = ReadIntPrefs("VerifyGame", 0);
            if (Tmp == 1)
            {
                VerifyGame = true;
            }
            else
            {
                if (GameInterface != null)
                {
                    (GameInterface as AndroidInterface).VerifyPackageId();
                }
                // logTime is 1 on the first launch, so launches 1 through 4 count as verified
                // while the package check is pending.
                if (logTime < 5)
                {
                    VerifyGame = true;
                }
            }

            if (IsDebug)
            {
                VerifyGame = true;
            }
        }
        else
        {
            VerifyGame = true;
        }
    }

    /// <summary>
    /// Starts with LevelConfig.min_level zeros, then overlays the saved string when it has more
    /// than five parts. With min_level 10, "3|2|0|0|0|0" gives [3,2,0,0,0,0,0,0,0,0] and
    /// unlock_level 3, that is, the last positive index plus 2. An empty string splits into one
    /// part and leaves all zeros; a non-numeric part makes int.Parse throw a FormatException.
    /// </summary>
    public static void InitLevelAry(string str, string type)
    {
        if (type.Equals("star"))
        {
            levelStarAry = new ArrayList();
            for (int i = 0; i < LevelConfig.min_level; i++)
            {
                levelStarAry.Add(0);
            }
            if (str != null)
            {
                string[] parts = str.Split('|');
                if (parts.Length > 5)
                {
                    for (int i = 0; i < parts.Length; i++)
                    {
                        // Parts beyond min_level grow the list by one slot before the index is
                        // assigned.
                        if (i >= LevelConfig.min_level)
                        {
                            levelStarAry.Add(0);
                        }
                        levelStarAry[i] = int.Parse(parts[i]);
                        if (int.Parse(parts[i]) > 0)
                        {
                            // Later positive entries overwrite earlier ones, so the unlock follows
                            // the last level with a positive value, not the largest value.
                            LevelConfig.unlock_level = i + 2;
                        }
                    }
                }
            }
        }
        else if (type.Equals("score"))
        {
            levelScoreAry = new ArrayList();
            for (int i = 0; i < LevelConfig.min_level; i++)
            {
                levelScoreAry.Add(0);
            }
            if (str != null)
            {
                string[] parts = str.Split('|');
                if (parts.Length > 5)
                {
                    for (int i = 0; i < parts.Length; i++)
                    {
                        if (i >= LevelConfig.min_level)
                        {
                            levelScoreAry.Add(0);
                        }
                        levelScoreAry[i] = int.Parse(parts[i]);
                        if (int.Parse(parts[i]) > 0)
                        {
                            LevelConfig.unlock_level = i + 2;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Starts with cmaxHint entries of 2 and parses the saved string only when it has more than
    /// cmaxLevel parts. With both at 1, "1|0" gives [1,0], while "1" alone leaves [2].
    /// </summary>
    public static void InitHintAry(string hintString)
    {
        HintArr = new ArrayList();
        for (int i = 0; i < cmaxHint; i++)
        {
            HintArr.Add(2);
        }

        if (hintString != null)
        {
            string[] parts = hintString.Split('|');
            if (parts.Length > cmaxLevel)
            {
                for (int i = 0; i < parts.Length; i++)
                {
                    if (i >= cmaxHint)
                    {
                        HintArr.Add(2);
                    }
                    HintArr[i] = int.Parse(parts[i]);
                }
            }
        }
    }

    /// <summary>
    /// GEMCHANGE only moves from false to the given value; once true it stays true here. The gem
    /// count is saved each time.
    /// </summary>
    public static void SaveGemNum(bool change = true)
    {
        if (!GameConfig.GEMCHANGE)
        {
            GameConfig.GEMCHANGE = change;
        }
        PlayerPrefs.SetInt("GemNum", GameConfig.GEMNUM);
    }
    
    //read
    public static int ReadIntPrefs(string key, int defaultValue)
    {
        int value = PlayerPrefs.GetInt(key);
        if (value <= 0)
        {
            return defaultValue;
        }
        return value;
    }

    //save
    public static void SaveIntPrefs(string Key, int Value)
    {
        PlayerPrefs.SetInt(Key, Value);
    }

    //read
    public static string ReadStringPrefs(string key, string defaultValue)
    {
        string value = PlayerPrefs.GetString(key);
        if (value == null || (value != null && value.Equals(string.Empty)))
        {
            return defaultValue;
        }
        return value;
    }

    // save
    public static void SaveStringPrefs(string Key, string Value)
    {
        PlayerPrefs.SetString(Key, Value);
    }

    /// <summary>
    /// Applies star or score data sent from outside. Unlike InitLevelAry, the old list is kept when
    /// the string has five parts or fewer, and valid data is also written to its pref so the next
    /// InitGameData reloads it. The unlock rules match InitLevelAry.
    /// </summary>
    public static void LoadGameData(int index, string Type, string Data)
    {
        if (Type.Equals("star"))
        {
            if (Data != null)
            {
                string[] parts = Data.Split('|');
                if (parts.Length > 5)
                {
                    levelStarAry = new ArrayList();
                    for (int i = 0; i < LevelConfig.min_level; i++)
                    {
                        levelStarAry.Add(0);
                    }
                    for (int i = 0; i < parts.Length; i++)
                    {
                        if (i >= LevelConfig.min_level)
                        {
                            levelStarAry.Add(0);
                        }
                        levelStarAry[i] = int.Parse(parts[i]);
                        if (int.Parse(parts[i]) > 0)
                        {
                            LevelConfig.unlock_level = i + 2;
                        }
                    }
                    PlayerPrefs.SetString("levelStarString", Data);
                }
                else
                {
                    print("LoadGameData=star=Format eror");
                }
            }
        }
        else if (Type.Equals("score"))
        {
            if (Data != null)
            {
                string[] parts = Data.Split('|');
                if (parts.Length > 5)
                {
                    levelScoreAry = new ArrayList();
                    for (int i = 0; i < LevelConfig.min_level; i++)
                    {
                        levelScoreAry.Add(0);
                    }
                    for (int i = 0; i < parts.Length; i++)
                    {
                        if (i >= LevelConfig.min_level)
                        {
                            levelScoreAry.Add(0);
                        }
                        levelScoreAry[i] = int.Parse(parts[i]);
                        if (int.Parse(parts[i]) > 0)
                        {
                            LevelConfig.unlock_level = i + 2;
                        }
                    }
                    PlayerPrefs.SetString("levelScoreString", Data);
                }
                else
                {
                    print("LoadGameData=score=Format eror");
                }
            }
        }

        // Same unlock and current-level rule as at the end of InitGameData, applied after the new
        // data.
        if (LevelConfig.unlock_level == -1)
        {
            LevelConfig.unlock_level = 1;
            LevelConfig.current_level = 1;
            LevelConfig.before_level = -1;
        }
        else
        {
            LevelConfig.current_level = LevelConfig.unlock_level;
        }
    }

    /// <summary>
    /// Storing 1 lets CheckAndroidPackId accept later launches without asking the bridge again.
    /// </summary>
    public static void CheckPackageInfo(string package)
    {
        if (package.Equals(packId))
        {
            VerifyGame = true;
            PlayerPrefs.SetInt("VerifyGame", 1);
        }
    }

    /// <summary>
    /// Adds one zero per call and recurses until the list reaches LevelConfig.total_level entries,
    /// one call level for each missing entry; a null list is left as it is.
    /// </summary>
    public static void ReInitLevelStarAry()
    {
        if (levelStarAry != null && levelStarAry.Count < LevelConfig.total_level)
        {
            levelStarAry.Add(0);
            ReInitLevelStarAry();
        }
    }

    public static void ReInitLevelScoreAry()
    {
        if (levelScoreAry != null && levelScoreAry.Count < LevelConfig.total_level)
        {
            levelScoreAry.Add(0);
            ReInitLevelScoreAry();
        }
    }

    public static void SaveHint(int Index, int Value)
    {
    }

    //save the {star and score}
    public static void SaveLeveStarAndScore(int lev, int starNum, int sco)
    {
        if (IsDebug)
        {
            print("SaveLeveStarAndScore==" + lev + "==" + starNum + "==" + sco);
        }
        string leveStaeStr = string.Empty;
        string levelScoreStr = string.Empty;
        // Replaces the score when it is higher or when the stored one is 0, so any score, even 0,
        // replaces a 0.
        if ((int)levelScoreAry[lev - 1] < sco || (int)levelScoreAry[lev - 1] == 0)
        {
            levelScoreAry[lev - 1] = sco;
            // Joins the first total_level scores with "|"; for example, [120,80,0] becomes
            // "120|80|0", the same format InitLevelAry parses.
            for (int j = 0; j < LevelConfig.total_level; j++)
            {
                if (j == LevelConfig.total_level - 1)
                {
                    levelScoreStr += levelScoreAry[j];
                }
                else
                {
                    levelScoreStr = levelScoreStr + levelScoreAry[j] + "|";
                }
            }
            PlayerPrefs.SetString("levelScoreString", levelScoreStr);
            // getHighScore recalculates the level-mode total from the list just updated, so this
            // stores and submits the new sum.
            saveHighSore(levelMode_Index, true);
            CanSubmitToServer[levelMode_Index] = true;
            SaveTims++;
        }
        if ((int)levelStarAry[lev - 1] < starNum || (int)levelStarAry[lev - 1] == 0)
        {
            CanSubmitToServer[levelMode_Index] = true;
            // Finishing the highest unlocked level opens the next one: with unlock 3 and lev 3,
            // unlock and current level become 4 and the previous level becomes 3; replaying an
            // earlier level leaves them unchanged.
            if (lev >= LevelConfig.unlock_level)
            {
                LevelConfig.unlock_level = lev + 1;
                LevelConfig.current_level = LevelConfig.unlock_level;
                LevelConfig.before_level = lev;
            }
            levelStarAry[lev - 1] = starNum;
            for (int j = 0; j < LevelConfig.total_level; j++)
            {
                if (j == LevelConfig.total_level - 1)
                {
                    leveStaeStr += levelStarAry[j];
                }
                else
                {
                    leveStaeStr = leveStaeStr + levelStarAry[j] + "|";
                }
            }
            PlayerPrefs.SetString("levelStarString", leveStaeStr);
        }
        // SaveTims is only raised by score improvements, so star-only changes never trigger the
        // server save.
        if (SaveTims >= 5)
        {
            SaveDataToServer();
        }
    }

    /// <summary>
    /// Does nothing unless total_level is non-zero and equal to min_level. Otherwise it clears the
    /// submit flag, resets SaveTims, rebuilds both "|" strings and sends them with the current high
    /// score through GameInterface.
    /// </summary>
    public static void SaveDataToServer()
    {
        if (LevelConfig.total_level == 0 || LevelConfig.total_level != LevelConfig.min_level)
        {
            return;
        }
        print("============================SaveDataToServer===");
        CanSubmitToServer[levelMode_Index] = false;
        SaveTims = 0;
        string leveStaeStr = string.Empty;
        string levelScoreStr = string.Empty;
        if (leveStaeStr.Equals(string.Empty))
        {
            for (int j = 0; j < LevelConfig.total_level; j++)
            {
                if (j == LevelConfig.total_level - 1)
                {
                    leveStaeStr += levelStarAry[j];
                }
                else
                {
                    leveStaeStr = leveStaeStr + levelStarAry[j] + "|";
                }
            }
        }
        if (levelScoreStr.Equals(string.Empty))
        {
            for (int j = 0; j < LevelConfig.total_level; j++)
            {
                if (j == LevelConfig.total_level - 1)
                {
                    levelScoreStr += levelScoreAry[j];
                }
                else
                {
                    levelScoreStr = levelScoreStr + levelScoreAry[j] + "|";
                }
            }
        }
        GameInterface.SaveLeveStarAndScore(getHighScore(levelMode_Index), leveStaeStr, levelScoreStr);
    }

    /// <summary>
    /// Both getters take a 1-based level.
    /// </summary>
    public static int getScoreOflevel(int lev)
    {
        return (int)levelScoreAry[lev - 1];
    }

    public static int getStarOfLevel(int lev)
    {
        return (int)levelStarAry[lev - 1];
    }

    /// <summary>
    /// Lets getHighScore refresh the cached best, writes it under "HIGHSCORES_" plus the slot, and
    /// asks the platform to submit it when submit is true and a bridge exists.
    /// </summary>
    public static void saveHighSore(int index, bool submit = true)
    {
        PlayerPrefs.SetInt("HIGHSCORES_" + index, getHighScore(index));
        if (submit && GameInterface != null)
        {
            if (Platform == GameConfig.ANDROID)
            {
                (GameInterface as AndroidInterface).SubmitScoreAuto(index);
            }
            else if (Platform == GameConfig.IPHONE)
            {
                (GameInterface as IphoneInterface).SubmitScoreAuto(index);
            }
        }
    }

    /// <summary>
    /// Stores tempHigh only when it beats the current best, but still submits either way. Here any
    /// Platform value other than IPHONE is treated as Android.
    /// </summary>
    public static void saveHighSore(int index, int tempHigh, bool submit = true)
    {
        if (tempHigh > getHighScore(index))
        {
            HIGHSCORE[index] = tempHigh;
            PlayerPrefs.SetInt("HIGHSCORES_" + index, tempHigh);
        }
        if (submit && GameInterface != null)
        {
            if (Platform == GameConfig.IPHONE)
            {
                (GameInterface as IphoneInterface).SubmitScoreAuto(index);
            }
            else
            {
                (GameInterface as AndroidInterface).SubmitScoreAuto(index);
            }
        }
    }

    /// <summary>
    /// For a level-mode slot, the score is the sum of level scores over total_level; for other
    /// slots, it is the stored value. The cache is only raised. For example, scores [120,80,0] give
    /// 200: a cached 150 becomes 200 and is stored, while a cached 250 is returned unchanged.
    /// </summary>
    public static int getHighScore(int index)
    {
        
        int highscore = 0;

        if ((int) HighscoreType[index] == levelMode_Index)
        {

            for (int i = 0; i < LevelConfig.total_level; i++)
            {
                highscore += (int)levelScoreAry[i];
            }
        }
        else
        {
            highscore = PlayerPrefs.GetInt("HIGHSCORES_" + index);
        }
        if (highscore > (int) HIGHSCORE[index]) {
            HIGHSCORE[index] = highscore;
            PlayerPrefs.SetInt("HIGHSCORES_" + index,highscore);
        }
        return (int)HIGHSCORE[index];
    }

    /// <summary>
    /// Returns the last index holding a positive value plus 2, or -1 for null, empty or all-zero
    /// data; "0|3|0" gives 3.
    /// </summary>
    public static int GetUnlockLevel(string Data)
    {
        if (Data != null && !Data.Equals(string.Empty))
        {
            int unlockLevel = -1;
            string[] parts = Data.Split('|');

            for (int i = 0; i < parts.Length; i++)
            {
                if (int.Parse(parts[i]) > 0)
                {
                    unlockLevel = i + 2;
                }
            }
            return unlockLevel;
        }
        return -1;
    }

    /// <summary>
    /// These forwarders act only for ANDROID or IPHONE; any other Platform value makes them do
    /// nothing.
    /// </summary>
    public static void ShowLeaderBoard()
    {
        if (Platform == GameConfig.ANDROID)
        {
            (GameInterface as AndroidInterface).ShowLeaderBoard();
        }
        else if (Platform == GameConfig.IPHONE)
        {
            (GameInterface as IphoneInterface).ShowLeaderBoard();
        }
    }

    public static void ShowMoreGame()
    {
        if (IsDebug)
        {
            print("ShowMoreGame");
        }
        if (Platform == GameConfig.ANDROID)
        {
            (GameInterface as AndroidInterface).ShowMoreGame();
        }
        else if (Platform == GameConfig.IPHONE)
        {
            (GameInterface as IphoneInterface).ShowMoreGame();
        }
    }

    public static void HideAd()
    {

        if (IsDebug)
        {
            print("HideAd");
        }
        if (Platform == GameConfig.ANDROID)
        {
            (GameInterface as AndroidInterface).HideAd();
        }
        else if (Platform == GameConfig.IPHONE)
        {
            (GameInterface as IphoneInterface).HideAd();
        }
    }

    public static void ShowAd()
    {
        if (IsDebug)
        {
            print("ShowAd");
        }
        if (Platform == GameConfig.ANDROID)
        {
            (GameInterface as AndroidInterface).ShowAd();
        }
        else if (Platform == GameConfig.IPHONE)
        {
            (GameInterface as IphoneInterface).ShowAd();
        }
    }

    /// <summary>
    /// Android forwards every call; iPhone applies the InterAd_rate chance first.
    /// </summary>
    public static void ShowInterstitial()
    {
        if (Platform == GameConfig.ANDROID)
        {
            (GameInterface as AndroidInterface).ShowInterstitial();
        }
        else if (Platform == GameConfig.IPHONE)
        {
            if (UnityEngine.Random.Range(0, 10) < InterAd_rate)
            {
                (GameInterface as IphoneInterface).ShowInterstitial();
            }
        }
    }

    public static void TostMessage(string Msg)
    {

        if (Platform == GameConfig.ANDROID)
        {
            (GameInterface as AndroidInterface).TostMessage(Msg);
        }
        else if (Platform == GameConfig.IPHONE)
        {
            (GameInterface as IphoneInterface).TostMessage(Msg);
        }
    }

    public static void ShowWindows(string title, string content)
    {
        if (Platform == GameConfig.ANDROID)
        {
            (GameInterface as AndroidInterface).ShowWindows(title, content);
        }
        else if (Platform == GameConfig.IPHONE)
        {
            (GameInterface as IphoneInterface).ShowWindows(title, content);
        }
    }

    /// <summary>
    /// Only Android acts on the URL; other platforms just log it.
    /// </summary>
    public static void OpenWebUrl(string Url)
    {
       print("OpenWebUrl=="+Url);
       if (Platform == GameConfig.ANDROID)
       {
           (GameInterface as AndroidInterface).OpenGooglePlay(Url);
       }
    }

    //output-----------
    public static void Out(string ClassName, string HandleName, string str)
    {
        print(ClassName + "<====" + HandleName + "<=====" + str);
    }

    //output-----------
    public static void Out(string ClassName, string HandleName, int str)
    {
        print(ClassName + "<====" + HandleName + "<=====" + str);
    }

    //output-----------
    public static void Out(string strs)
    {
        print(strs);
    }
}

/// <summary>
/// Holds event-name strings as static fields.
/// </summary>
public class GameEvent
{
    public static string FLY_SCORE_END = "flyscoreend";
}
