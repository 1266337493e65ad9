/*
 * Drives the level-select map: pages of level thumbnails joined by trail dots, built from
 * LevelConfig.map, with flip buttons, a player marker, a gem counter and an optional shop window.
 * OnInit runs once and calls Init, which creates the roadParent container and the marker; flipPage
 * then builds the page that holds the current level. Each flip keeps the outgoing page as the
 * before page, builds the new page beside it and slides roadParent. ChangePageComplete then
 * destroys the old page and may animate the marker from the previous level to the current one, and
 * flipReady blocks further flips until that finishes. OnApplicationPause awards gems after an earn
 * session started from the shop.
 */
using System.Collections;
using UnityEngine;
public class LevelPage : PageInterface
{
    private UHttp Http;
    public GameObject empty_link;

    public LevelSelectThume selectThume_link;

    public SelectPointBase selectPoint_link;

    public LevelIcon YouIcon_link;

    public LevelLock PageLock_link;

    public GameButton flipPrev;

    public GameButton flipNext;

    public GameButton MenuButton;

    public GameButton ShopButtom;

    public GameScoreScript GemNum;

    public GameScoreScript levelHighScore;

    /// <summary>
    /// Map index and first and last level ids of the page on screen, parsed in flipPage; prevEnable
    /// and nextEnable are derived from them.
    /// </summary>
    private int map_id = -1;

    private int start_id = -1;

    private int end_id = -1;

    private LevelIcon YouIconObject;

    private GameObject roadParent;

    private GameObject curentpageObject;

    private GameObject beforepageObject;

    /// <summary>
    /// Thumbnails and trail dots of the page on screen, in creation order. BeforeSelectObj_ary
    /// holds the outgoing page's objects until ChangePageComplete disposes them.
    /// </summary>
    private ArrayList SelectObj_ary;

    private ArrayList BeforeSelectObj_ary;

    private bool nextEnable;

    private bool prevEnable;

    /// <summary>
    /// False from the start of a flip until the page slide and any marker walk have ended; NextPage
    /// and PrevPage do nothing in the meantime.
    /// </summary>
    private bool flipReady;

    /// <summary>
    /// 1-based positions in SelectObj_ary of the previous and current level thumbnails, taken as
    /// the list Count just after each Add, or -1 when unset. Both are needed to animate the marker.
    /// </summary>
    private int before_pos = -1;

    private int current_pos = -1;

    /// <summary>
    /// Set once the marker has been placed on the page being built, so only the first matching
    /// thumbnail places it.
    /// </summary>
    private bool faceShow;

    public Shop Shop_link ;
    private Shop ShopObj;

    void Start()
    {
        // The shop button stays only when gem earning is on and GameData.CheckEarnTime allows it;
        // ShowShopWin checks this visibility before opening anything.
        if (GameData.earn_gem == 0 || !GameData.CheckEarnTime())
        {
            ShopButtom.gameObject.SetActive(false);
        }
        if (GameData.IsDebug)
        {
            LevelConfig.unlock_level = LevelConfig.current_level = 100;
        }
        flipPrev.addEventListener(Event.EVENT_MOUSE_UP, PrevPageHandle);
        flipNext.addEventListener(Event.EVENT_MOUSE_UP, NextPageHandle);
        MenuButton.addEventListener(Event.EVENT_MOUSE_UP, BackMenuHandle);
        ShopButtom.addEventListener(Event.EVENT_MOUSE_UP, ShowShopWin);


        // The flip buttons are shifted by clip_height and stay hidden until Init shows them;
        // flipPage then sets them from prevEnable and nextEnable.
        MoveBy(flipPrev.transform, 0, ScreenAdaptation.clip_height);
        MoveBy(flipNext.transform, 0, ScreenAdaptation.clip_height);

        flipPrev.gameObject.SetActive(false);
        flipNext.gameObject.SetActive(false);

        levelHighScore.init();
        GemNum.init();

    }

    public void ShowShopWin()
    {
        if (ShopButtom.gameObject.activeSelf)
        {
            Control.Sound.PlaySound(GameConfig.ButtonClip);
            // The shop receives this page as Game, so it can report back through CloseShopWin.
            ShopObj = (Shop)GameObject.Instantiate(Shop_link);
            ShopObj.transform.parent = this.transform;
            ShopObj.Game = this;
            ShopObj.init();
        }
    }

    public void CloseShopWin(string Type)
    {
        ShopObj.Dispose();
        ShopObj = null;
        // Only the "app" choice starts an earn session, setting openEarn, which OnApplicationPause
        // reads when the app returns to the foreground. Any other type just closes the shop.
        if (Type.Equals("app"))
        {
            GameConfig.openEarn = true;
            if (GameData.Platform == GameConfig.IPHONE && enableTuijian())
            {
                viewTuijianApp();
            }
            else
            {
                GameData.ShowMoreGame();
            }
        }
    }

    public void MoreHandle()
    {
        Control.Sound.PlaySound(GameConfig.ButtonClip);
        GameData.ShowMoreGame();
    }

    public void PrevPageHandle()
    {
        Control.Sound.PlaySound(GameConfig.ButtonClip);
        PrevPage();
    }

    public void NextPageHandle()
    {
        Control.Sound.PlaySound(GameConfig.ButtonClip);
        NextPage();
    }

    public void BackMenuHandle()
    {
        Control.Sound.PlaySound(GameConfig.ButtonClip);
        // Removing the listener first stops later mouse-up events on this button from calling
        // BackToPage again.
        MenuButton.removeEventListener(Event.EVENT_MOUSE_UP, BackMenuHandle);
        Control.BackToPage(GameControl.MENU_INDEX, null);
    }



    public void OnInit(GameControl game, int PAGE_INDEX, Hashtable Para)
    {

        if (!init)
        {
            init = true;

            OnInit(game, PAGE_INDEX);
            PageName = "LevelPage";
            // Level data is loaded only when no levels are known yet.
            if (LevelConfig.total_level <= 0)
            {
                LevelData.init();
            }

            Init();

        }
    }




    /// <summary>
    /// Shows both flip buttons here, and flipPage corrects them for the first page at the end. The
    /// marker starts hidden under roadParent and is shown only if flipPage finds the thumbnail it
    /// belongs on.
    /// </summary>
    private void Init()
    {
        LevelConfig.SetMapLength();
        levelHighScore.setNumber(GameData.getHighScore(GameData.levelMode_Index));
        GemNum.setNumber(GameConfig.GEMNUM);
        roadParent = (GameObject)GameObject.Instantiate(empty_link);
        roadParent.transform.parent = this.transform;
        roadParent.name = "roadParent";
        flipPrev.gameObject.SetActive(true);
        flipNext.gameObject.SetActive(true);

        YouIconObject = (LevelIcon)GameObject.Instantiate(YouIcon_link);
        YouIconObject.Init();
        YouIconObject.transform.parent = roadParent.transform;
        YouIconObject.gameObject.SetActive(false);

        flipPage("init");

    }

    private void flipPage(string type)
    {
        flipReady = false;

        // The outgoing page and its objects are kept until ChangePageComplete, because they stay
        // on screen during the slide.
        beforepageObject = curentpageObject;
        curentpageObject = null;
        BeforeSelectObj_ary = SelectObj_ary;
        SelectObj_ary = null;

        curentpageObject = (GameObject)GameObject.Instantiate(empty_link);
        curentpageObject.transform.parent = roadParent.transform;
        SelectObj_ary = new ArrayList();

        string mapInfo = string.Empty;
        if (type.Equals("init"))
        {
            mapInfo = getMapInfo(LevelConfig.current_level);
        }
        else if (type.Equals("next"))
        {
            // A next page is built one design width to the right and a previous page one width to
            // the left. The slide of roadParent then brings the new page to x = 0.
            curentpageObject.transform.position = new Vector3(CoordinateSystem.Unity_DesignWidth, 0);
            // end_id + 1 and start_id - 1 still hold the outgoing page's range at this point,
            // giving the first level of the neighbouring page.
            mapInfo = getMapInfo(end_id + 1);
        }
        else if (type.Equals("prev"))
        {
            mapInfo = getMapInfo(start_id - 1);
            curentpageObject.transform.position = new Vector3(-CoordinateSystem.Unity_DesignWidth, 0);
        }


        // For example, "1|11|22" gives map 1 covering levels 11 to 22. Previous is enabled since
        // 11 > 1, and next is enabled while 22 is below total_level.
        string[] mapInfoParts = mapInfo.Split('|');
        map_id = int.Parse(mapInfoParts[0]);
        start_id = int.Parse(mapInfoParts[1]);
        end_id = int.Parse(mapInfoParts[2]);

        prevEnable = start_id > 1;
        nextEnable = end_id < LevelConfig.total_level;


        ArrayList mapAry = LevelConfig.map[map_id] as ArrayList;



        // Each entry of mapAry is one level: a row string of x|y pairs in Flash coordinates. The
        // first pair places that level's thumbnail, and the remaining pairs place trail dots that
        // lead onward and are initialised with the next level id.
        int count = mapAry.Count;
        for (int i = 0; i < count; i++)
        {
            int cur_id = start_id + i;
            // Rows past the last level are skipped, so a final page may show fewer levels than it
            // has rows.
            if (cur_id <= LevelConfig.total_level)
            {
                string strRow = (string)mapAry[i];
                string[] rowAry = strRow.Split('|');

                for (int j = 0; j < rowAry.Length; j += 2)
                {
                    float x = float.Parse(rowAry[j]);
                    float y = float.Parse(rowAry[j + 1]);
                    if (j == 0)
                    {
                        LevelSelectThume selectObj = (LevelSelectThume)GameObject.Instantiate(selectThume_link);

                        selectObj.transform.parent = curentpageObject.transform;

                        selectObj.SetLocalPostion(CoordinateSystem.FlashXToUnityX(x), CoordinateSystem.FlashYToUnityY(y) + ScreenAdaptation.clip_height * 100);

                        selectObj.Game = this.Control;

                        selectObj.init(cur_id);
                        SelectObj_ary.Add(selectObj);

                        // Marker case one: the player has just advanced by exactly one level, and
                        // both that previous level and the current one lie on this page. The
                        // marker sits on the previous thumbnail, and before_pos records it so
                        // ChangePageComplete can walk the marker forward.
                        if (!faceShow && LevelConfig.before_level != -1 && cur_id == LevelConfig.before_level
                            && LevelConfig.current_level - LevelConfig.before_level == 1
                            && LevelConfig.current_level >= start_id && LevelConfig.current_level <= end_id)
                        {
                            faceShow = true;
                            before_pos = SelectObj_ary.Count;
                            YouIconObject.gameObject.SetActive(true);
                            YouIconObject.transform.localPosition = new Vector3(selectObj.transform.position.x, selectObj.transform.position.y + 0.4f, 0);
                        }
                        else if (!faceShow && cur_id == LevelConfig.current_level)
                        {
                            // Marker case two covers any other situation where the current level
                            // is on this page, including a one-level advance whose previous level
                            // is on another page. The marker is placed straight on the current
                            // thumbnail, with no walk, since before_pos stays -1.
                            if (LevelConfig.current_level - LevelConfig.before_level != 1 || (LevelConfig.current_level - LevelConfig.before_level == 1 &&
                                (LevelConfig.before_level < start_id || LevelConfig.before_level > end_id)))
                            {
                                faceShow = true;
                                YouIconObject.gameObject.SetActive(true);
                                YouIconObject.transform.localPosition = new Vector3(selectObj.transform.position.x, selectObj.transform.position.y + 0.4f, 0);
                            }
                        }
                        if (cur_id == LevelConfig.current_level)
                        {
                            current_pos = SelectObj_ary.Count;
                        }

                        // i < count always holds inside the loop, so this ends the pair loop at
                        // the final level and no trail dots follow it.
                        if (cur_id == LevelConfig.total_level && i < count)
                        {
                            break;
                        }
                    }
                    else
                    {
                        SelectPointBase pointObj = (SelectPointBase)GameObject.Instantiate(selectPoint_link);
                        pointObj.transform.parent = curentpageObject.transform;
                        pointObj.SetLocalPostion(CoordinateSystem.FlashXToUnityX(x), CoordinateSystem.FlashYToUnityY(y) + ScreenAdaptation.clip_height * 100);
                        pointObj.Game = this.Control;
                        pointObj.init(cur_id + 1);
                        SelectObj_ary.Add(pointObj);
                    }


                }
            }

        }


        flipPrev.gameObject.SetActive(prevEnable);
        flipNext.gameObject.SetActive(nextEnable);

        // A page whose first level is beyond unlock_level gets a lock overlay at world z -2.
        if (start_id > LevelConfig.unlock_level)
        {
            LevelLock pageLock = (LevelLock)GameObject.Instantiate(PageLock_link);
            pageLock.transform.parent = curentpageObject.transform;
            pageLock.transform.localPosition = new Vector3(0, 0 + ScreenAdaptation.clip_height, pageLock.transform.localPosition.z);
            pageLock.transform.position = new Vector3(pageLock.transform.position.x, pageLock.transform.position.y, -2);
            pageLock.Init();
        }


        // The first page completes at once. A flip instead tweens roadParent by one design width
        // over 0.5 s, towards the side opposite where the new page was built, and
        // ChangePageComplete runs by name when the tween finishes.
        if (type.Equals("init"))
        {
            ChangePageComplete();
        }
        else if (type.Equals("next"))
        {
            iTween.MoveTo(roadParent.gameObject, iTween.Hash("x", -CoordinateSystem.Unity_DesignWidth, "time", 0.5f, "oncompletetarget", this.gameObject, "oncomplete", "ChangePageComplete"));
        }
        else if (type.Equals("prev"))
        {
            iTween.MoveTo(roadParent.gameObject, iTween.Hash("x", CoordinateSystem.Unity_DesignWidth, "time", 0.5f, "oncompletetarget", this.gameObject, "oncomplete", "ChangePageComplete"));
        }

    }

    /// <summary>
    /// Finishes a flip: disposes the outgoing objects, resets roadParent and the new page to the
    /// origin, then either walks the marker or ends the flip state.
    /// </summary>
    public void ChangePageComplete()
    {

        if (BeforeSelectObj_ary != null)
        {
            for (int i = 0; i < BeforeSelectObj_ary.Count; i++)
            {
                SelectPointBase point = BeforeSelectObj_ary[i] as SelectPointBase;

                if (point is LevelSelectThume)
                {
                    (point as LevelSelectThume).Dispose();
                }
                else
                {
                    point.Dispose();
                }
            }
        }
        BeforeSelectObj_ary = null;

        if (beforepageObject != null)
        {
            Destroy(beforepageObject.gameObject);
            beforepageObject = null;
        }
        // The marker is a child of roadParent, so its world position is saved before roadParent is
        // reset and restored afterwards; otherwise it would jump by the slide distance.
        Vector3 youIconPos = new Vector3(YouIconObject.transform.position.x, YouIconObject.transform.position.y, YouIconObject.transform.position.z);
        roadParent.transform.position = new Vector3(0f, 0);
        curentpageObject.transform.position = new Vector3(0, 0);
        if (YouIconObject.gameObject.activeSelf)
        {
            YouIconObject.transform.position = youIconPos;
        }

        if (!faceShow)
        {
            YouIconObject.gameObject.SetActive(false);
        }

        if (before_pos != -1 && current_pos != -1 && faceShow)
        {
            // Positions are 1-based, so the path covers list indices before_pos - 1 to current_pos
            // - 1. For example, before_pos 4 and current_pos 9 give 6 points: the previous
            // thumbnail, the four dots after it and the current thumbnail, each raised by 0.4 like
            // the marker.
            Vector3[] path = new Vector3[current_pos - before_pos + 1];
            int j = 0;
            for (int i = before_pos - 1; i < current_pos; i++)
            {
                SelectPointBase point = (SelectPointBase)SelectObj_ary[i];
                path[j] = new Vector3(point.transform.position.x, point.transform.position.y + 0.4f, 0);
                j++;
            }
            YouIconObject.gameObject.transform.position = new Vector3(path[0].x, path[0].y, path[0].z);

            // After a 1 s delay the marker follows the path at speed 2, and flipReady stays false
            // until MoveYouIconComplete runs.
            iTween.MoveTo(YouIconObject.gameObject, iTween.Hash("path", path, "speed", 2f, "delay", 1f, "onstarttarget", this.gameObject, "onstart", "MoveYouIconStart", "oncompletetarget", this.gameObject, "oncomplete", "MoveYouIconComplete"));

        }
        else
        {

            // With no walk to play, the flip ends here and flipping is allowed again.
            before_pos = -1;
            current_pos = -1;
            flipReady = true;
            faceShow = false;
        }


    }

    public void MoveYouIconStart()
    {
        YouIconObject.SetLightGone(true);
    }
    /// <summary>
    /// Setting before_level to current_level stops the same walk from being replayed when a page is
    /// built again.
    /// </summary>
    public void MoveYouIconComplete()
    {
        before_pos = -1;
        current_pos = -1;
        faceShow = false;
        flipReady = true;
        YouIconObject.SetLightGone(false);
        LevelConfig.before_level = LevelConfig.current_level;
    }

    public void NextPage()
    {

        if (flipReady && nextEnable)
        {
            flipPage("next");
        }
    }

    public void PrevPage()
    {
        if (flipReady && prevEnable)
        {
            flipPage("prev");
        }
    }

    /// <summary>
    /// Level ids continue across maps, and each map covers as many levels as its list has rows.
    /// With map sizes 10 and 12, map 0 holds levels 1 to 10 and map 1 holds 11 to 22, so level 15
    /// returns "1|11|22". The locals shadow the fields of the same names, which leaves the page
    /// state untouched.
    /// </summary>
    private string getMapInfo(int level)
    {
        int map_id = 0;
        int start_id = 0;
        int end_id = 0;
        int count = LevelConfig.map.Count;
        for (int i = 0; i < count; i++)
        {
            ArrayList TmpAry = LevelConfig.map[i] as ArrayList;
            start_id = end_id + 1;
            end_id = start_id + TmpAry.Count - 1;
            if (level >= start_id && level <= end_id)
            {
                map_id = i;
                break;
            }
        }


        return map_id + "|" + start_id + "|" + end_id;
    }

    /// <summary>
    /// Reads one cell of a list of row lists as text; appending string.Empty turns a null cell into
    /// an empty string.
    /// </summary>
    public string Get2AryObj(ArrayList tmpAry, int rowIndex, int colIndex)
    {

        ArrayList rowAry = tmpAry[rowIndex] as ArrayList;

        return rowAry[colIndex] + string.Empty;

    }


    /// <summary>
    /// Thumbnails are disposed through LevelSelectThume's own Dispose and other entries through
    /// SelectPointBase's. Both page lists are cleared, so the objects of a page left mid-flip are
    /// disposed too.
    /// </summary>
    public void Dispose()
    {
        if (BeforeSelectObj_ary != null)
        {
            for (int i = 0; i < BeforeSelectObj_ary.Count; i++)
            {
                SelectPointBase point = BeforeSelectObj_ary[i] as SelectPointBase;

                if (point is LevelSelectThume)
                {
                    (point as LevelSelectThume).Dispose();
                }
                else
                {
                    point.Dispose();
                }
            }
        }
        BeforeSelectObj_ary = null;

        if (SelectObj_ary != null)
        {
            for (int i = 0; i < SelectObj_ary.Count; i++)
            {
                SelectPointBase point = SelectObj_ary[i] as SelectPointBase;

                if (point is LevelSelectThume)
                {
                    (point as LevelSelectThume).Dispose();
                }
                else
                {
                    point.Dispose();
                }
            }
        }
        SelectObj_ary = null;
        if (YouIconObject != null)
        {
            YouIconObject.Dispose();
            YouIconObject = null;
        }
        flipPrev.removeEventListener(Event.EVENT_MOUSE_UP, PrevPageHandle);
        flipNext.removeEventListener(Event.EVENT_MOUSE_UP, NextPageHandle);

        base.Dispose();
        Destroy(this.gameObject);

    }


    /// <summary>
    /// On pause, records whether earning is allowed and, if an earn session was opened from the
    /// shop, its start time. On resume the session ends, and if more than 15 units of
    /// publicMethods.GetTimes have passed (for example, start 100 and resume 120 give 20), the gems
    /// are added and saved, the counter animates and the shop button is hidden.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            GameConfig.canEarn = GameData.CheckEarnTime();
            if (GameConfig.openEarn && GameConfig.canEarn)
            {
                GameConfig.opentime = publicMethods.GetTimes();
            }

        }
        else
        {
            if (GameConfig.openEarn && GameConfig.canEarn)
            {
                GameConfig.openEarn = false;
                if (publicMethods.GetTimes() - GameConfig.opentime > 15)
                {
                    ShopButtom.gameObject.SetActive(false);
                    GameConfig.GEMNUM += GameConfig.earnGems;
                    GameData.SaveGemNum(true);
                    GemNum.TweenToNumber(GameConfig.GEMNUM);
                    GameData.SaveEarnTime();
                }
            }
        }
    }
}
