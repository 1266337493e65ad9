/*
 * Builds and runs a help screen page. Start hides the feedback and social buttons when InAdShow is
 * 0 (debug builds force it to 1), sets the sound and music cross-marks from the saved flags, and
 * spawns text labels as children of the title, the help text and three buttons, then shifts the
 * layout with Adaptation. OnInit is guarded by the inherited init flag: it names the page, runs
 * the two-argument OnInit overload, wires a mouse-up handler to each button once and shows the
 * flow ads. The sound and music handlers toggle shared GameData flags and their markers, while
 * Play and Menu hand navigation to the GameControl held in Control.
 */
using System.Collections;
using UnityEngine;

public class HelpPage : PageInterface
{
    public GameFonts Fonts_link;

    public GameObject WinName;

    public GameObject HelpTxt;

    public GameButton Play;

    public GameButton More;

    public GameButton Menu;

    public GameButton FaceBookBtn;

    public GameButton FeedBackBtn;

    public GameButton SoundBtn;

    public GameObject SoundX;

    public GameButton MusicBtn;

    public GameObject MusicX;

    public GameObject Icon;

    /// <summary>
    /// The labels are built before Adaptation runs, and each is parented to its target, so they are
    /// carried along when Adaptation moves those targets.
    /// </summary>
    void Start()
    {
        if (GameData.IsDebug)
        {
            GameData.InAdShow = 1;
        }
        if (GameData.InAdShow == 0)
        {
            FeedBackBtn.gameObject.SetActive(false);
            FaceBookBtn.gameObject.SetActive(false);
        }
        // A cross-mark is visible when the matching setting is off.
        SoundX.SetActive(!GameData.sound);
        MusicX.SetActive(!GameData.music);
        // One Hashtable is rebuilt for every label, and GameFonts.Init reads the style options
        // from it by key.
        Hashtable data;
        GameFonts texts = (GameFonts)GameObject.Instantiate(Fonts_link);
        // Each label copies its target's x and y but forces z to 0, then becomes a child of the
        // target so it follows it.
        texts.transform.position = new Vector3(WinName.transform.position.x, WinName.transform.position.y, 0);
        texts.transform.parent = WinName.transform;
        data = new Hashtable();
        data.Add("offY", -10f);
        data.Add("scale", 1.2f);
        data.Add("fontWidth", 25f);
        data.Add("sortLayer", "GroundLayer");
        data.Add("sortId", 1);
        data.Add("align", Fonts.alignCenter);
        texts.Init("font2", "Help", data);
        GameFonts texts2 = (GameFonts)GameObject.Instantiate(Fonts_link);
        texts2.transform.position = new Vector3(HelpTxt.transform.position.x, HelpTxt.transform.position.y, 0);
        texts2.transform.parent = HelpTxt.transform;
        data = new Hashtable();
        data.Add("offY", -10f);
        data.Add("fontWidth", 25f);
        data.Add(Fonts.Fonts_RowWidth, 400f);
        data.Add(Fonts.Fonts_RowHeight, 40f);
        data.Add("sortLayer", "GroundLayer");
        data.Add("sortId", 1);
        data.Add("scale", 0.8f);
        data.Add("align", Fonts.alignLeft);
        texts2.Init("font2", "GETTING RID OF TWO BLOCKS WITH THE SAME FRUIT BY LINKING THEM WITH LESS THAN  3 LINES.", data);
        GameFonts texts3 = (GameFonts)GameObject.Instantiate(Fonts_link);
        texts3.transform.position = new Vector3(Play.transform.position.x, Play.transform.position.y, 0);
        texts3.transform.parent = Play.transform;
        data = new Hashtable();
        data.Add("offY", -10f);
        data.Add("fontWidth", 17f);
        // Button captions use the "win" sorting layer at order 2, while the title and help text
        // use "GroundLayer" at order 1.
        data.Add("sortLayer", "win");
        data.Add("sortId", 2);
        data.Add("align", Fonts.alignCenter);
        texts3.Init("font1", "Play", data);
        GameFonts texts4 = (GameFonts)GameObject.Instantiate(Fonts_link);
        texts4.transform.position = new Vector3(More.transform.position.x, More.transform.position.y, 0);
        texts4.transform.parent = More.transform;
        data = new Hashtable();
        data.Add("offY", -10f);
        data.Add("fontWidth", 17f);
        data.Add("sortLayer", "win");
        data.Add("sortId", 2);
        data.Add("align", Fonts.alignCenter);
        texts4.Init("font1", "More", data);
        GameFonts texts5 = (GameFonts)GameObject.Instantiate(Fonts_link);
        texts5.transform.position = new Vector3(Menu.transform.position.x, Menu.transform.position.y, 0);
        texts5.transform.parent = Menu.transform;
        data = new Hashtable();
        data.Add("offY", -10f);
        data.Add("fontWidth", 17f);
        data.Add("sortLayer", "win");
        data.Add("sortId", 2);
        data.Add("align", Fonts.alignCenter);
        texts5.Init("font1", "Menu", data);
        Adaptation();
    }

    /// <summary>
    /// Shifts elements up or down by fractions of ScreenAdaptation.clip_height: the icon and title
    /// by half, the help text by two thirds and the buttons by the full value. For example, a
    /// clip_height of 0.6 moves them by 0.3, 0.4 and 0.6. The inherited Adaptation runs last.
    /// </summary>
    public void Adaptation()
    {
        MoveBy(Icon.transform, 0, ScreenAdaptation.clip_height / 2);

        MoveBy(WinName.transform, 0, ScreenAdaptation.clip_height / 2);
        MoveBy(HelpTxt.transform, 0, ScreenAdaptation.clip_height * 2 / 3);
        MoveBy(Play.transform, 0, ScreenAdaptation.clip_height);
        MoveBy(More.transform, 0, ScreenAdaptation.clip_height);
        MoveBy(Menu.transform, 0, ScreenAdaptation.clip_height);


        base.Adaptation();
    }

    /// <summary>
    /// Because of the init guard, repeated calls leave each listener registered only once, and Para
    /// is never read. Feedback and Facebook listeners are added even when Start has hidden those
    /// buttons.
    /// </summary>
    public void OnInit(GameControl game, int PAGE_INDEX, Hashtable Para)
    {
        if (!init)
        {
            PageName = "HelpPage";
            init = true;
            OnInit(game, PAGE_INDEX);

            Play.addEventListener(Event.EVENT_MOUSE_UP, PlayHandle);
            More.addEventListener(Event.EVENT_MOUSE_UP, MoreHandle);
            Menu.addEventListener(Event.EVENT_MOUSE_UP, MenuHandle);
            FeedBackBtn.addEventListener(Event.EVENT_MOUSE_UP, FeedBackHandle);
            FaceBookBtn.addEventListener(Event.EVENT_MOUSE_UP, FaceBookHandle);
            SoundBtn.addEventListener(Event.EVENT_MOUSE_UP, SoundBtnHandle);
            MusicBtn.addEventListener(Event.EVENT_MOUSE_UP, MusicBtnHandle);

            Control.FlowAdsObject.ShowFlowAds(70, 60);

        }
    }
    /// <summary>
    /// Plays the click, flips the shared sound flag, syncs its cross-mark, then passes on to
    /// SoundSelectHandle; MusicBtnHandle does the same for music.
    /// </summary>
    public void SoundBtnHandle()
    {
        Control.Sound.PlaySound(GameConfig.ButtonClip);

        GameData.sound = !GameData.sound;
        SoundX.SetActive(!GameData.sound);
        SoundSelectHandle();
    }
    public void MusicBtnHandle()
    {
        Control.Sound.PlaySound(GameConfig.ButtonClip);

        GameData.music = !GameData.music;
        MusicX.SetActive(!GameData.music);
        MusicSelectHandle();
    }
    public void PlayHandle()
    {
        Control.Sound.PlaySound(GameConfig.ButtonClip);
        // Moves forward to the level-select page, whereas MenuHandle uses BackToPage to return to
        // the menu.
        Control.GoToPage(GameControl.LEVEL_INDEX, null);
    }
    public void MoreHandle()
    {
        Control.Sound.PlaySound(GameConfig.ButtonClip);
        GameData.ShowMoreGame();
    }
    public void MenuHandle()
    {
        Control.Sound.PlaySound(GameConfig.ButtonClip);
        Control.BackToPage(GameControl.MENU_INDEX, null);
    }
    /// <summary>
    /// Runs the inherited cleanup before destroying the page's GameObject.
    /// </summary>
    public void Dispose()
    {
        base.Dispose();
        Destroy(this.gameObject);
    }
}
