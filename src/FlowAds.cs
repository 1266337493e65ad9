/*
 * Shows a pulsing promoted-app icon that opens that app's store page when tapped. Init downloads
 * the icon image only when CanShow allows it. The completion handler puts the texture on Image,
 * starts a looping scale setup and sets loadAds, after which ShowFlowAds can place the icon at a
 * design position. A tap opens the store page for the current platform, hides the icon and saves a
 * preference flag so CanShow refuses from then on.
 */
using UnityEngine;
using System.Collections;

public class FlowAds: AnimScale
{
    public UHttp UHttp_link;
    UHttp Http;
    public GameButton ImageButton;
    public GameObject Image;
    [HideInInspector]
    public bool loadAds;
    public GameControl Control;
    // Use this for initialization
    void Start()
    {
        Image.gameObject.SetActive(false);
    }

    public void Init()
    {
        if (CanShow())
        {
            // The loader is created as a child of this object and subscribed to completion and
            // error before the read begins.
            Http=(UHttp)Instantiate(UHttp_link);
            Http.transform.parent=transform;
            Http.addEventListener(UHttp.EVENT_HTTP_LOCDCOMPLTE, loadCompletedHandle);
            Http.addEventListener(UHttp.EVENT_HTTP_ERROR, loadErrorHandle);
            Http.Read(GameData.flowtujian_icon + ".png", UHttp.image, true, false, GameData.ImageServiceHost + GameData.image_Path);
        }
    }

    public void loadCompletedHandle()
    {
        Image.GetComponent<Renderer>().sortingLayerName = "FlowAd";
        Image.GetComponent<Renderer>().material.mainTexture = Http.GetTexture();

        Hashtable hash = new Hashtable();
        hash.Add("isLoop", true);
        hash.Add("ScaleBig", 0.08f);
        hash.Add("ScaleSmall", 0.12f);

        Init(hash);

        loadAds = true;       
    }

    public void ShowFlowAds(float xx, float yy)
    {
        if (loadAds)
        {
            // Even a loaded icon stays hidden while the network flag reads offline.
            if (GameData.NetAvailable == 0 ) return;

            Image.gameObject.SetActive(true);
            SetFlashPostion(xx, yy);
            // The handler is added each time the icon is shown, and HideFlowAds removes it again.
            ImageButton.addEventListener(Event.EVENT_MOUSE_UP, PressFlowAdsHandle);
            RunAnim(false);
        }
        else if(Http==null)
        {
            // No icon and no download yet, so one is started here. The icon can only appear on a
            // later ShowFlowAds call.
            Init();
        }
    }

    public void HideFlowAds()
    {
        if (loadAds)
        {
            StopAnim();
            Image.gameObject.SetActive(false);
            ImageButton.removeEventListener(Event.EVENT_MOUSE_UP, PressFlowAdsHandle);
        }
    }

    public void loadErrorHandle()
    {
    }
    
    public void PressFlowAdsHandle()
    {
        if (GameData.Platform == GameConfig.IPHONE)
        {
            (GameData.GameInterface as IphoneInterface).OpenAppleAppPage(GameData.flowtui_appleId);
        }
        else
        {
            (GameData.GameInterface as AndroidInterface).OpenGooglePlay(GameData.flowtui_appleId);
        }

        HideFlowAds();
        // Cleared after hiding, because HideFlowAds acts only while loadAds is still true.
        loadAds = false;

        GameData.SaveIntPrefs(GameData.flowtui_appleId + "_flowtui", 1);
    }


    public bool CanShow()
    {
		
		
		// An empty icon name or app id means no promotion is configured.
		if(GameData.flowtujian_icon.Equals(string.Empty)  || GameData.flowtui_appleId.Equals(string.Empty))
		{
			return false;
		}
		
        if (GameData.ReadIntPrefs(GameData.flowtui_appleId + "_flowtui", 0) == 1)
        {
            return false;
        }

        if (GameData.NetAvailable == 0) return false;

        return true;
    }
}
