/*
 * Draws a jittered line through a sequence of grid cells. Each draw rebuilds the point list from
 * MyArr, converting cells to screen positions with the Maps offsets and cell size, then renders
 * through the inherited RenderLines.
 */
using UnityEngine;
using System.Collections;
public class LineEffect:Line
{
	public int DrawTimes;
	private Arrays MyArr;
	public LineEffect(Arrays MyArr):base()
	{
		
		this.MyArr = MyArr;
		DrawTimes = 0;
	}


	/// <summary>
	/// Replaces points and width directly; a later draw() overwrites both.
	/// </summary>
	public void reset(ArrayList Points,float Width)
	{
		pts = Points;
		lineWidth = Width;
	}

	public void reset()
	{
		ArrayList points = new ArrayList();

		int len = MyArr.length;
		
		int center_X;
		int center_Y;

		int pre_X;
		int pre_Y;


		pre_X = Maps.offx + (int)MyArr[0,0] * Maps.dw;
		pre_Y = Maps.offy + (int)MyArr[0,1] * Maps.dh;

		float step = 10;
		points.Add( new Vec(pre_X  , pre_Y  ) );

		for(int i = 1;i<len;i++){
			center_X = Maps.offx + (int)MyArr[i,0] *Maps.dw;
			center_Y = Maps.offy + (int)MyArr[i,1] *Maps.dh;

			float dx = center_X - pre_X;
			float dy = center_Y - pre_Y;

			// Segments are split into pieces about 10 units long. For example, a 47-unit step
			// gives round(4.7)=5 pieces and 4 inner points, each shifted by up to ±5.
			float stepCount =Mathf.Round( Mathf.Sqrt(dx*dx+dy*dy) / step  );

			dx = dx / stepCount;
			dy = dy / stepCount;

			for(int j = 1;j < stepCount;j++)
			{
				points.Add( new Vec(pre_X+ dx *j  + ( Random.Range(0f,1f) - 0.5f) *step, pre_Y+dy*j  + ( Random.Range(0f,1f) - 0.5f) *step) );
			}

			

			pre_X = center_X;
			pre_Y = center_Y;
		}		
		points.Add( new Vec(Maps.offx + (int)MyArr[len -1,0] * Maps.dw  , Maps.offy + (int)MyArr[len-1,1]  * Maps.dh) );

		pts = points;
		

		if(Screen.width>800){
			lineWidth = 4;
		}else if(Screen.width>320){
			lineWidth = 3;
		}else{
			lineWidth = 2;
		}

	}

	public void draw()
	{
		DrawTimes ++;
    	reset();
		RenderLines();
	}	

	public void Dispose()
	{
		pts = new ArrayList();
	}

}
