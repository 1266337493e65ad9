/*
 * Bridges game calls to native iOS functions linked into the app and to a GameCenter child
 * component for leaderboards. init must run first: it starts the native side and creates that
 * child, and the leaderboard methods do nothing while the child is missing. Native calls are
 * skipped while GameData.IsDebug is set, and some print a message instead. Ad requests are
 * forwarded to the inherited Control, and saved data is only printed.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

public class IphoneInterface : PhoneInterface 
{
  GameCenter GameCenterObj;
  public GameCenter GameCenter_link;

	/// <summary>
	/// "__Internal" binds these declarations to functions linked statically into the iOS app.
	/// </summary>
	[DllImport("__Internal")]
	private static extern void _startup();


	[DllImport("__Internal")]
	private static extern void _ShowWainingBox(string strTitle,string strText);

    [DllImport("__Internal")]
    private static extern void _openAppaleShop(string appid);

    [DllImport("__Internal")]
    private static extern void _showAllAppaleShop(string developName);

    [DllImport("__Internal")]
    private static extern void _goToAppStoreRate(string appId);

    [DllImport("__Internal")]
    private static extern void _openWebUrl(string Url);

    [DllImport("__Internal")]
    private static extern void _openFeedBack();

    [DllImport("__Internal")]
    private static extern void _openFaceBook();

	public IphoneInterface()
    {
      
    }

    public void init()
    {
        if (!GameData.IsDebug) _startup();// Windows 平台不需要
        // The GameCenter prefab is instantiated and parented here, so it lives and dies with this
        // object.
        GameCenterObj = (GameCenter)Instantiate(GameCenter_link);
        GameCenterObj.transform.parent = transform;
    }

    public void SubmitScoreAuto(int index)
    {
        int Score =GameData.getHighScore(index);
        // Same rule as on Android: only a nonzero best above the last submitted value, and only
        // once GameCenterObj exists. In debug builds the submitted record still updates even
        // though nothing is sent.
        if (GameCenterObj != null && Score != 0 && Score > (int)GameData.SubmitHighScore[index])
        {
            GameData.SubmitHighScore[index] = Score;
            GameData.CanSubmitToServer[index] = true;
            if (!GameData.IsDebug)GameCenterObj.SubmitScore(Score, index);
        }
    }

    public void OpenRatePage()
    {
        // Ids that are empty or five characters or shorter are ignored.
        if (!GameData.RateAppId.Equals(string.Empty) && GameData.RateAppId.Length > 5)
        {
            if (!GameData.IsDebug)
                _goToAppStoreRate(GameData.RateAppId);
        }
    }

    public void OpenAppleAppPage(string appleId)
    {
        if (GameData.IsDebug)
        {
            MonoBehaviour.print("OpenAppleAppPage==="+appleId);
        }

        // The same length check as the rate page applies before the store page opens.
        if (!appleId.Equals(string.Empty) && appleId.Length > 5)
        {
            if (!GameData.IsDebug)
                _openAppaleShop(appleId);
        }
    }

    public void ShowLeaderBoard()
    {
        if (GameCenterObj != null)
        {
            GameCenterObj.ShowLeaderboard();
        }
    }

    public void ShowInterstitial()
    {
        Control.ShowInterstitial();
    }

    public void ShowMoreGame()
    {
        if (GameData.IsDebug) {
            MonoBehaviour.print("ShowMoreGame");
        }

        if (!GameData.IsDebug)
            _showAllAppaleShop("test");
    }

    public void SaveScoreData(string data)
    {
        // Only printed; nothing is stored.
        MonoBehaviour.print(data);
    }

    public void SaveStarData(string data)
    {
        MonoBehaviour.print(data);
    }

    public void ShowWindows(string title, string content)
    {
        if (!GameData.IsDebug)
            _ShowWainingBox(title, content);
    }

    public void ShowFeedBack()
    {
        if (GameData.IsDebug)
        {
            MonoBehaviour.print("openWebUrl==FeedBackUrl");
        }
        else
        {
            _openFeedBack();
        }
    }

    public void ShowFaceBook()
    {
        if (GameData.IsDebug)
        {
            MonoBehaviour.print("openWebUrl==FaceBookUrl");
        }
        else
        {
            _openFaceBook();
        }
    }

    public void HideAd()
    {
        Control.HideAd();
    }

    public void ShowAd()
    {
        Control.ShowAd();
    }



}
