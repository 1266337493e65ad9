/*
 * Fits the orthographic camera to the screen around a 480 by 800 design size at 100 pixels per
 * world unit, shifting the view when the screen is wider than the design. It also sets the flags
 * that decide the ad layout. Start creates a line material, and after each render the current
 * MainPage may draw with GL when CanDraw is set.
 */
using UnityEngine;

public class ScreenAdaptation : AdapteInterface {
	public GameObject Buttom;
	
	public static float width = 480;
	public static float height = 800;
	public static float maxRatio=0.68f;
	public static float MainAdShowRatio=0.6005f;
	public static float AdaptionMainRatio=0.72f;
	public static float clip_height = 0;
	public static float clip_width = 0;
	public static PageInterface Page;

	public static bool CanDraw=false;
	
	private Material lineMaterial;
	/// <summary>
	/// Portrait example: a 720 by 1080 screen has ratio 0.667, above the design 0.6 but not above
	/// maxRatio, so curHeight is 1080*480/720 = 720 and orthographicSize is 3.6. The camera and
	/// Buttom then move up by clip_height (800-720)/2/100 = 0.4. Above maxRatio the height stops
	/// shrinking at 480/0.68, about 706.
	/// </summary>
	public void Adaptation() {
		
		Camera cam = gameObject.camera;
		float curWidth = width;
		float curHeight = height;
				
		float ratio = curWidth / curHeight;
		float screenRatio=0;
		if (GameData.ScreenMode == GameConfig.PORTRAIR) {
			screenRatio = (float)Screen.width / (float)Screen.height;
		} else {			
			// In landscape, both screenRatio and the design ratio are taken as height over width.
			screenRatio = (float)Screen.height / (float)Screen.width; 
			
			ratio = curHeight / curWidth;
		}
		if(screenRatio<=MainAdShowRatio){
			GameData.ShowMainAd=true;
		}
		if(screenRatio>AdaptionMainRatio){
			GameData.AdaptionMain=true;
		}
		if (ratio < screenRatio) {
			if (GameData.ScreenMode == GameConfig.PORTRAIR) {
				
				if(screenRatio>maxRatio){
					curHeight = width / maxRatio;
				}else{
					curHeight = Screen.height * width / Screen.width;
				}
				
				cam.orthographicSize = curHeight / 100f / 2f;	
				cam.aspect = curWidth / curHeight;
				clip_height = (height - curHeight) / 2f / 100f;

				CoordinateSystem.Reinit(width, curHeight);
				
				transform.position = new Vector3(transform.position.x, transform.position.y + clip_height, transform.position.z);
				Buttom.transform.position=new Vector3(Buttom.transform.position.x, Buttom.transform.position.y+clip_height,Buttom.transform.position.z);
			} else {
				if(screenRatio>maxRatio){
					curWidth = height / maxRatio;
				}else{
					curWidth = Screen.width * height / Screen.height;

				}
				
				cam.orthographicSize = curHeight / 100f / 2f;
				cam.aspect = curWidth / curHeight;
				clip_width = (width - curWidth) / 2f / 100f;

				CoordinateSystem.Reinit((int)curWidth, height);
			}
		} else {
			// Screens not wider than the design only get their camera aspect set.
			cam.aspect = curWidth / curHeight;
		}
	}
	
	public void init() {

		Adaptation();
	}
	void Start(){
		// Builds an alpha-blended, vertex-coloured material from inline shader source; it is
		// hidden and not saved, so OnDestroy has to destroy it.
		lineMaterial = new Material( "Shader \"Lines/Colored Blended\" {" +
			"SubShader { Pass { " +
			"	BindChannels { Bind \"Color\",color } " +
			"	Blend SrcAlpha OneMinusSrcAlpha " +
			"	ZWrite Off Cull Off Fog { Mode Off } } } }" );
		lineMaterial.hideFlags = HideFlags.HideAndDontSave;
		lineMaterial.shader.hideFlags = HideFlags.HideAndDontSave;
	}
	
	void OnDestroy(){
		Destroy(lineMaterial);
	}

	void OnPostRender() {
		if(CanDraw && Page!=null){
			// The line material pass is set before MainPage.draw so its GL calls use it; the push
			// and pop keep its matrix changes local.
			lineMaterial.SetPass(0);
			GL.PushMatrix();
			if(Page is MainPage){
				(Page as MainPage).draw();
			}
			GL.PopMatrix();
		}
	}
}
