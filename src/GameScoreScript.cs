/*
 * Shows an integer as a row of Num digit objects, with optional animated changes. init creates wei
 * digits, ones digit first in NumList. setNumber works out each digit, hides unneeded leading
 * zeros and places the digits in use according to align. TweenToNumber creates one NumEffect from
 * Effect_Link on first use and picks the ChangeTweenNum or SaleTweenNum path by the effect's Name,
 * giving the effect this object so it can call setNumber.
 */
using UnityEngine;
using System.Collections;

public class GameScoreScript : MonoBehaviour
{

	public Num num;
	public NumEffect Effect_Link;
	private NumEffect NumTween;
	public string Name;
	private ArrayList NumList;
	/// <summary>
	/// Number of digit slots; digits of a score above that many places aren't shown.
	/// </summary>
	public int wei;
	public string SortName = string.Empty;
	public int SortId = 0;
	public string align = "center";//排序方式
	public float numWidth = 0.5f;//宽度
	public float Sale = 1;
    public bool showAll=false;
	public int currentScore = 0;
	
	public void ReInit(int InitScore) {
		if(NumTween!=null) {
			// With an effect present, the reset goes through it so its own score restarts too;
			// otherwise the digits are set directly.
			if(NumTween.Name.Equals("ChangeTweenNum")) {
				(NumTween as ChangeTweenNum).reInit(InitScore);
			}else if(NumTween.Name.Equals("SaleTweenNum")) {
				(NumTween as SaleTweenNum).reInit(InitScore);
			}
		}else {
			setNumber(InitScore);
		}
	}

	public void init(){
		// Each call appends wei more digits, so this runs once per object.
		if(NumList == null)	NumList = new ArrayList();

		for(int i = 0 ; i<wei ; i++) {
			Num tmpNum = Instantiate(num)as Num;
			tmpNum.transform.parent = transform;
			tmpNum.init(Name,showAll,Sale,SortName,SortId);
			NumList.Add(tmpNum);
		}
		setNumber(currentScore);
	}
	//TweenToNumber parameter Value:callbackTarget,callback,addNum
	public void TweenToNumber(int score,Hashtable Value = null) {
		// The effect is built and configured once; later calls only pass the new score. The
		// ChangeTweenNum path reads "callback", "updateCallback", "callbackTarget" and an int
		// "addNum" from Value, so Value can't be null there.
		if(NumTween == null) {
			NumTween = Instantiate(Effect_Link)as NumEffect;
			NumTween.transform.parent = transform;
			if(NumTween.Name.Equals("ChangeTweenNum")) {
				Hashtable Value1 = new Hashtable();
				Value1.Add("Callback",(string)Value["callback"]);
				Value1.Add("updateCallback",(string)Value["updateCallback"]);
				Value1.Add("CallbackTarget",(GameObject)Value["callbackTarget"]);
				(NumTween as ChangeTweenNum).init(this,currentScore,Value1);
			}else if(NumTween.Name.Equals("SaleTweenNum")) {
				Hashtable Value1 = new Hashtable();
				if(Value != null) {
                if(Value.ContainsKey("SaleDelay")) 
					Value1.Add("SaleDelay",(float)Value["SaleDelay"]);
				}
				(NumTween as SaleTweenNum).init(this,currentScore,Value1);
			}else {
				print("eroor=====init=========================");
			}
		}
		if(NumTween.Name.Equals("ChangeTweenNum")) {
			Hashtable Value1 = new Hashtable();
			Value1.Add("Score",score);
			Value1.Add("add",(int)Value["addNum"]);
			
			if(Value.Contains("delay"))
				Value1.Add("delay",(float)Value["delay"]);
			(NumTween as ChangeTweenNum).Change(Value1);
		}else if(NumTween.Name.Equals("SaleTweenNum")) {
			Hashtable Value1 = new Hashtable();
			Value1.Add("Score",score);
			(NumTween as SaleTweenNum).Change(Value1);
		}else {
			print("eroor=====cahnge=========================");
		}
	}
	
	
	
	
	
	public void setNumber(int score) {
        // When the score drops, all digits are reset first, so leading digits the smaller number
        // doesn't need don't stay visible.
        if (score < currentScore)
        {
            for (int i = 0; i < wei; i++)
            {
                (NumList[i] as Num).Reset();
            }
        }
		currentScore = score;
		int digitCount = 0;
		for(int i = 0 ; i < wei ; i++) {
			int digit = 0;
			if(i == 0) {
				digitCount ++;
				digit = score % 10;
				(NumList[i] as Num).setNum(digit);
			}else {
				// Digit i is floor(score / 10^i) mod 10. For 305 with wei 4 the digits are 5, then
				// 0 (kept because 305 > 99), then 3. The fourth digit is 0 and not visible, so the
				// loop stops with three digits set.
				digit =(int)( Mathf.Floor(score/ Mathf.Pow(10,i)) % 10);
				Num tNum = NumList[i] as Num;
				
				if(digit > 0 || (digit == 0 && tNum.visible && score!=0) || (score > Mathf.Pow(10,i+1)-1)) {
					digitCount ++;
					tNum.setNum(digit);
				}else {
					if(showAll) {
						break;
					}
					if(tNum.visible) {
						tNum.setNum(-1);
					}else
						break;
				}
			}
		}
		// With showAll, every slot is positioned, zeros included.
		if(showAll) digitCount = wei;
		if(digitCount >0) {
			for (int i = 0; i < digitCount; i ++) {
				Num tmpNum = NumList[i] as Num;
				tmpNum.transform.position = new Vector3(transform.position.x + getpositionX(i,digitCount),transform.position.y, 0);
			}
		}
	}
	
	/// <summary>
	/// Offset of digit p from this object's x, where p 0 is the ones digit. With three digits of
	/// width 0.5, left puts the ones digit at 1.25 and the highest at 0.25. Right puts the ones
	/// digit at -0.25 and the rest further left. Centre puts three digits at 0.5, 0 and -0.5, and
	/// two digits at 0.25 and -0.25.
	/// </summary>
	private float getpositionX(int p,int weiNum) {
		if(align.Equals("left")) {
			p = weiNum - p - 1;
			return numWidth*p + numWidth/2;
		}else if(align.Equals("right")) {
			return -numWidth*p  - numWidth/2;
		}else {
			if(weiNum %2 ==1) {
				return (Mathf.Floor(weiNum/2)-p)*numWidth;
			}else {
				return (Mathf.Floor(weiNum/2)-p)*numWidth - numWidth/2;
			}
		}
	}
	public void Dispose() {
		if(NumTween != null)	NumTween.Dispose();
		Destroy(gameObject);
	}
}
