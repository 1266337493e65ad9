/*
 * Point for a Verlet-style rope: the gap between the current and previous position acts as
 * velocity, and update moves the point with a damping factor. links and distances are parallel
 * lists kept aligned index for index. addLink stores the current spacing as a link's rest length,
 * so it must be called while the points sit at the spacing to keep. The adjust methods then pull
 * linked pairs back toward those rest lengths by moving both ends.
 */
using UnityEngine;
using System.Collections;

//A simple 2d vector class
public class Vec
{
	public float x;
	public float y;
	/// <summary>
	/// Previous position; the difference from x,y is the velocity applied on the next update.
	/// </summary>
	public float px;
	public float py;
	/// <summary>
	/// Recomputed on every update call from positions, not accumulated.
	/// </summary>
	public float vx;
	public float vy;
	
	private ArrayList links; //Links which this vector applies forces to
	private ArrayList distances; //Lentgh of do not stretch links
	
	//Constructor
	public Vec(float xx, float yy)
	{
		x = xx;
		y = yy;
		// Previous equals current, so the point starts at rest.
		px = xx;
		py = yy;
		vx = 0;
		vy = 0;
		
		links = new ArrayList();
		distances = new ArrayList();
	}
	
	//Add a link to this vector
	public void addLink(Vec other)
	{
		//probability 50% 50% defines a link as being pulled
        if (Random.Range(0, 10) < 5)
		{
			// Both branches keep links and distances aligned, one by appending to both and the
			// other by inserting at index 0 in both. Only the order in which adjustLinks processes
			// the link changes.
			links.Add(other);
			distances.Add(distance(other));
		}
		else //Or being pushed once max stretched
		{
			links.Insert(0, other);
			distances.Insert(0, distance(other));
		}
	}
	
	//Clear all links
	public void clearLinks()
	{
		links = new ArrayList();
		distances = new ArrayList();
	}
	
    //Gets the distance between 2 vectors
    public float distance(Vec other)
    {
        float dx = x-other.x;
        float dy = y-other.y;
        return Mathf.Sqrt(dx*dx+dy*dy);
    }

    //Update the vector position
    public void update( float friction)
    {
        //apply velocity from the position between 
        //the old positions this time
        vx = x - px;
        // Example: x=10, px=8, friction=0.9 gives vx=2, px becomes 10, vx becomes 1.8 and x becomes 11.8.
        vy = y - py; 
								
        //previous positions
        px = x; 
        py = y;
				
        //add a little friction
        vx = vx * friction; 
        vy = vy * friction;
				
        //apply velocity
        x=x+vx; 
        y=y+vy;
    }  
	  

    //Push the vector by half the distance 
    public void adjustUnit(Vec other, float distance)
    {
        float dx = other.x-x;
        float dy = other.y-y;
        float dd = Mathf.Sqrt(dx*dx+dy*dy);
        // diff is positive when the pair is closer than the rest length and negative when
        // stretched. Each end moves half the error. For example, rest 10 and current 12 gives diff
        // -2, so each point moves 1 toward the other and they end 10 apart.
        float diff = distance - dd;
        // Coincident points give no direction to push along, so they are left untouched.
        if (dd == 0)
        {
            //Again, divide by zero errors
            return;
        }
        dx = (dx / dd) * (diff * .5f);
        dy = (dy / dd) * (diff * .5f);

				
        x -= dx;
        y -= dy;
        other.x += dx;
        other.y += dy;	
    }  

	//Push the vector in proportion to the distance
	public void adjustUnitRate(Vec other, float distance, float al)
	{
		float dx = other.x-x;
        float dy = other.y-y;
        float dd = Mathf.Sqrt(dx*dx+dy*dy);
        float diff = distance - dd;
        if (dd == 0)
        {
            //Again, divide by zero errors
            return;
        }
        // Normalise first, then split the correction: fraction al moves this point and 1-al moves
        // the other. al=0.5 matches adjustUnit, and al=0 moves only the other point.
        dx/=dd;
        dy/=dd;
		
        x -= dx*(diff*al);
        y -= dy*(diff*al);
        other.x += dx*(diff*(1-al));
        other.y += dy*(diff*(1-al));	
	}
    
    //Update the vectors position, make sure 
    //links never stretch to their max length
    public void adjustLinks()
    {
        // Links are corrected in list order, each against points that earlier links may already
        // have moved, so one pass only approximates all rest lengths together.
        for (int i = 0; i < links.Count; i++)
        {
            //Here we pull the vectors in towards each other
            this.adjustUnit(links[i] as Vec, (float)distances[i]);
        }
    }
	
	//adjust the links with a scale parameter
	public void adjustLinks2(float scale)
	{
		 // scale multiplies every rest length. For example, 0.5 pulls linked points toward half
		 // their recorded spacing.
		 for (int i = 0; i < links.Count; i++)
        {
            //Here we pull the vectors in towards each other
            this.adjustUnit(links[i] as Vec, (float)distances[i]*scale);			
        }
	}
	
} 
