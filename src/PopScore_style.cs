/*
 * Pops a score up: init scales it in from 0 over 0.3 s, then ScoreShow starts a per-frame update.
 * That update floats the label upward and jitters scale and alpha, and at frame 12 scales it out
 * and disposes it.
 */
using UnityEngine;

public class PopScore_style : BaseSprite {
	
	public GameScoreScript Txt;
	private float yJian = 0.015f;
	private float Jian_add = 0.0004f;
	private int frame=0;
	private float y1;
	
	
	public void init(int score) {
		
		Txt.init();
		Txt.setNumber(score);
		y1 = transform.position.y;
		DalayTime = 0.05f;
		iTween.ScaleFrom(gameObject,iTween.Hash("scale",new Vector3(0,0,0),"easeType","easeOutBack","time",0.3f,"oncompletetarget",gameObject,"oncomplete","ScoreShow"));
		
	}
	private int s_t=0;
	public void ScoreShow() {
		onEnterFrame("updateFrame",null);
	}
	
	public void updateFrame() {
		// Each frame rises a little less than the one before: 0.0146, then 0.0142, and so on.
		yJian = yJian- Jian_add;
		y1=y1 + yJian;
		transform.position = new Vector3(
			transform.position.x,
			y1,
			transform.position.z
		);
		
		frame++;
		if(frame > 8 && frame < 12) {
			float scale =0.95f + Random.Range(-0.05f,0.1f);
			alpha = (0.95f + Random.Range(-0.05f,0.05f));
			transform.localScale = new Vector3(scale,scale,scale);
		}else if(frame == 12) {
			RemoveEnterFrame();
			iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(0,0,0),"easeType","easeInBack","time",0.3f,"oncompletetarget",gameObject,"oncomplete","Dispose"));
		}
	}
	
	public void SetFlashPostion(float x,float y){
		base.SetFlashPostion(x,y);
		// Keeps the float's starting height in step with a moved position.
		y1 = transform.position.y;
	}
	
	public void Dispose() {
		base.Dispose();
		Destroy(gameObject);
	}
}
