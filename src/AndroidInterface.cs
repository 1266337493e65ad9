/*
 * Bridges game calls to the Android activity. Almost every call builds a two-string array of event
 * name and argument and passes it to the activity's onEvent method, fetching the activity first
 * through init if it is missing. Most calls are skipped while GameData.IsDebug is set. The methods
 * that take a string value write it into shared GameData state (high scores, saved progress,
 * network availability, server host, user emails), and some of it is persisted to preferences.
 */
using UnityEngine;

public class AndroidInterface : PhoneInterface 
{

   /// <summary>
   /// Null until init runs outside debug mode; it stays null in debug builds.
   /// </summary>
   AndroidJavaObject activity;
    public AndroidInterface()
    {
    }
    void Start()
    {
        this.name = "AndroidManager";
        if (!GameData.IsDebug)
        {
			init();
        }
    }
	
	public void init()
	{
		// The activity is looked up once; later calls keep the cached reference.
		if (activity == null)
        {
            this.name = "AndroidManager";
            if (!GameData.IsDebug)
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
        }
	}

    public void ShowMoreGame()
    {
        // Every message has the form {event name, argument}, with an empty argument when the event
        // needs none.
        string[] texts = { "MoreGame", "" };
		if(activity==null)
		{
			init();	
		}
        if (!GameData.IsDebug)
            activity.Call("onEvent", texts);
    }

    public void ShowLeaderBoard()
    {
        MonoBehaviour.print("ShowLeaderBoard");
        string[] texts = { "ShowLeaderBoard","" };
		if(activity==null)
		{
			init();	
		}
       if (!GameData.IsDebug)
            activity.Call("onEvent", texts);
    }

    public void SubmitScoreAuto(int index)
    {
        int Score = GameData.getHighScore(index);
        // Only a nonzero best that beats the last submitted value is sent. Recording it first
        // means a repeat call with the same score sends nothing. For example, best 500 and
        // submitted 300 sends "500", and submitted becomes 500.
        if (Score != 0 && Score > (int)GameData.SubmitHighScore[index])
        {
            GameData.SubmitHighScore[index] = Score;
            GameData.CanSubmitToServer[index] = true;
            string[] texts = { "SubmitScoreAuto\0", Score.ToString() };
			if(activity==null)
			{
				init();	
			}
            if (!GameData.IsDebug)
                activity.Call("onEvent", texts);
        }
    }

    public void SaveStarData(string data)
    {

        string[] texts = { "SaveStarString", data };
		if(activity==null)
		{
			init();
		}
        if (!GameData.IsDebug)
            activity.Call("onEvent", texts);
    }

    public void SaveScoreData(string data)
    {
        string[] texts = { "SaveScoreString", data };
		if(activity==null)
		{
			init();
		}
        if (!GameData.IsDebug)
            activity.Call("onEvent", texts);
    }

    public void ReadLoaclData()
    {
        string[] texts = { "RequestGameData", "" };
		if(activity==null)
		{
			init();
		}
        if (!GameData.IsDebug)
            activity.Call("onEvent", texts);
    }

    public void VerifyPackageId()
    {
        string[] texts = { "VerifyPackageId", "" };
		if(activity==null)
		{
			init();
		}
        if (!GameData.IsDebug)
            activity.Call("onEvent", texts);
    }
    /// <summary>
    /// 跳转到商店页详细url 参数为应用或游戏的URL 描述性字符串
    /// </summary>
    /// <param name="url"></param>
    public void OpenGooglePlay(string url)
    {
        if (GameData.IsDebug)
        {
            MonoBehaviour.print("OpenGooglePlay===" + url);
        }

        // The url is passed through unchanged. Debug builds only print it.
        string[] texts = { "OpenGooglePlay", url };
		if(activity==null)
		{
			init();
		}
        if (!GameData.IsDebug)
            activity.Call("onEvent", texts);
    }


    public void TostMessage(string msg)
    {
        string[] texts = { "TostMessage", msg };
		if(activity==null)
		{
			init();
		}
        if (!GameData.IsDebug)
            activity.Call("onEvent", texts);
    }


    public void ShowFeedBack()
    {
        string[] texts = { "FeedBack", "" };
		if(activity==null)
		{
			init();
		}
        if (!GameData.IsDebug)
            activity.Call("onEvent", texts);
    }

    public void ShowFaceBook()
    {
        string[] texts = { "FaceBook", "" };
		if(activity==null)
		{
			init();
		}
        if (!GameData.IsDebug)
            activity.Call("onEvent", texts);
    }

    public void ShowTwitter()
    {
        string[] texts = { "Twitter", "" };
		if(activity==null)
		{
			init();
		}
        if (!GameData.IsDebug)
            activity.Call("onEvent", texts);
    }

    public void ShowShare()
    {
        string[] texts = { "Share", "" };
		if(activity==null)
		{
			init();
		}
        if (!GameData.IsDebug)
            activity.Call("onEvent", texts);
    }

    public void ShowInterstitial()
    {
        if (GameData.IsDebug)
        {
            MonoBehaviour.print("ShowInterstitial");
        }

        string[] texts = { "Interstitial", "" };
		if(activity==null)
		{
			init();
		}
        if (!GameData.IsDebug)
            activity.Call("onEvent", texts);
    }

    public void HideAd()
    {
        string[] texts = { "HideAds", "" };
		if(activity==null)
		{
			init();
		}
        if (!GameData.IsDebug)
            activity.Call("onEvent", texts);
    }

    public void ShowAd()
    {
        string[] texts = { "ShowAds", "" };
		if(activity==null)
		{
			init();
		}
        if (!GameData.IsDebug)
            activity.Call("onEvent", texts);
    }

    public void ShowWindows(string title, string content)
    {
        // Title and content travel as a single argument, joined by '|'.
        string[] texts = { "ShowWindows", title + "|" + content };
		if(activity==null)
		{
			init();
		}
        if (!GameData.IsDebug)
            activity.Call("onEvent", texts);

        if (GameData.IsDebug)
            MonoBehaviour.print("ShowWindows==" + title + "==" + content);
    }

    public void GetNetWorkState()
    {
        string[] texts = { "GetNetWork", "" };
		if(activity==null)
		{
			init();
		}
        if (!GameData.IsDebug)
            activity.Call("onEvent", texts);
    }

    public void LeaderBoardScoreCallback(string score)
    {
        LeaderBoardScoreCallback(GameData.levelMode_Index, score);
    }

    public void LeaderBoardScoreCallback(int index, string score)
    {
 
        int Score = 0;
        // Text that is not a number, or a value of zero or less, is ignored.
        bool Success = int.TryParse(score, out Score);

        if (Success && Score > 0)
        {
            // The submitted record and the local high score are raised independently, and
            // GEMCHANGE is set only when the local best grows. For example, score 800 with
            // submitted 600 and high 900 sets submitted to 800 and leaves high unchanged.
            if (Score > (int)GameData.SubmitHighScore[index])
            {
                GameData.SubmitHighScore[index] = Score;
            }

            if (Score > (int)GameData.HIGHSCORE[index])
            {
                GameConfig.GEMCHANGE = true;
                GameData.HIGHSCORE[index] = Score;
            }
            // Runs for every valid score, even when neither value changed.
            GameData.saveHighSore(index,false);

        }
    }

    public void LoadStarDataCallBack(string StarStr)
    {
        if (GameData.GetUnlockLevel(StarStr) >= LevelConfig.unlock_level)
        {
            GameData.LoadGameData(GameData.levelMode_Index, "star", StarStr);
        }
    }

    public void LoadScoreDataCallBack(string ScoreStr)
    {
        // Loads the string only when it unlocks at least as many levels as are currently unlocked, so
        // fewer unlocks never overwrite more.
        if (GameData.GetUnlockLevel(ScoreStr) >= LevelConfig.unlock_level)
        {
            GameData.LoadGameData(GameData.levelMode_Index, "score", ScoreStr);
        }

    }

    public void LoadVerifyInfo(string packinfo)
    {
        GameData.CheckPackageInfo(packinfo);
    }

    public void CallBackNetState(string State)
    {
        // Exactly "0" means offline; any other text, including empty, counts as online.
        if (State.Equals("0"))
        {
            GameData.NetAvailable = 0;
        }
        else
            GameData.NetAvailable = 1;
    }

    public void BackUmengData(string Value)
    {
        if (Value.Equals("1"))
        {
            GameData.earn_gem = 1;
            PlayerPrefs.SetInt("earn_gem", GameData.earn_gem);
        }
        else if (Value.IndexOf("http://") >= 0 && !Value.Equals(GameData.ServerHost))
        {
            GameData.ServerHost = Value;
            GameData.SaveStringPrefs("ServerHost", Value);
        }
    }

    public void BackUserNameData(string Value)
    {
        // Null or empty input leaves the stored emails unchanged.
        if (Value != null && Value != string.Empty)
        {
            GameData.UserEmails = Value;
            GameData.SaveStringPrefs("UserEmails", Value);
        }
    }
}
