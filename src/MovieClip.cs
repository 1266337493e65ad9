/*
 * Plays a sprite-sheet animation by shifting the material's texture offset to one grid cell per
 * frame. init sets the grid size, direction, looping and self-destroy choice. The enter-frame tick
 * then calls enterFrame, which steps one frame forward or back every 0.02s. Frames are numbered
 * from 1. Reaching stopFrame halts ticking, and reaching the end either loops, destroys the object
 * or dispatches MOVIE_COMPLETED. The goto, play and stop methods move the frame and start or stop
 * that same tick.
 */
using UnityEngine;

public class MovieClip : Sprite{
	
	private bool _isMovie = false;
	public static string MOVIE_COMPLETED = "movie_completed";
	
	public int currentFrame{
		
		get{
			
			return _currentFrame;
		}
	}
	
	public int totalFrames{
		
		get{
			
			return _totalFrames;
		}
	}
	
	
	private bool m_end = false;
	private float m_nextTime = 0f;
	private bool destroySelf = false;
	private bool animloop = false;
	private int _currentFrame = 0;
	private int _totalFrames = 10;
	
	private int total_tow = 2;
	private int total_col = 5;
	private float percent_row = 1f;
	private float percent_col = 1f;
	private int stopFrame = -1;
	private int m_dir = 1;
	private float m_frameInterval = 0.02f;
	private float _delay = 0;
	
	public void init(int trow,int tcol,int dir,bool dSelf ,bool loop,bool start = false,float delay = 0){
		_isMovie = true;
		_delay = delay;
		if(_delay != 0)
		{
			this.visible = false;
		}
		
		animloop = loop;
		destroySelf = dSelf;
		total_tow = trow;
		total_col = tcol;
		m_dir = dir;
		_totalFrames = total_tow * total_col;
		if(m_dir == 1){
			_currentFrame = 0;
		}else{
			// Starting one past the last frame lets the first backward tick show the last frame.
			_currentFrame = _totalFrames + 1;
		}
		percent_col = 1f/total_col;
		percent_row = 1f/total_tow;
		
		if(start){
			onEnterFrame("enterFrame",null);
		}
	}
	
	public bool isMovie(){
		
		return _isMovie;
	}
	
	
	public void enterFrame(){
		if(_delay > 0)
		{
			// The first delayed tick only records the start time, and the object stays hidden
			// until _delay seconds have passed.
			if(m_nextTime == 0f){
				m_nextTime = Time.time;
				return;
			}
			if(Time.time - m_nextTime > _delay)
			{
				m_nextTime = 0;
				_delay = 0;
				this.visible = true;
			}else{
				return;
			}
		}
		if(Time.time > m_nextTime&& !m_end){
			
			if(m_dir == 1){
				
				if(_currentFrame+1 <= _totalFrames){
					_currentFrame ++;
					setCurrentFrame(_currentFrame,_currentFrame == stopFrame);
					m_nextTime = Time.time + m_frameInterval;
				}
				
				
				if(_currentFrame == _totalFrames){
					
					if(animloop){
						// A looping clip jumps to frame 1 within the same tick that reached the
						// last frame.
						_currentFrame = 1;
						setCurrentFrame(_currentFrame,false);
					}else{
						m_end = true;
						if(destroySelf){
							Dispose();
						}else{
							dispatch(MOVIE_COMPLETED);
						}
					}
				}
			}else{
				
				if(_currentFrame - 1 >= 1){
					_currentFrame --;
					setCurrentFrame(_currentFrame,_currentFrame == stopFrame);
					m_nextTime = Time.time + m_frameInterval;
				}
				
				if(_currentFrame<=1){
					if(animloop){
						_currentFrame = totalFrames;
						setCurrentFrame(_currentFrame,false);
					}else{
						m_end = true;
						if(destroySelf){
							Dispose();
						}else{
							dispatch(MOVIE_COMPLETED);
						}
					}
				}
			}
		}
	}
	
	void setCurrentFrame(int frame,bool stopHere){
		
		_currentFrame = frame;
		// Example: frame 7 on a 2x5 grid gives row 1 and col 1, so the offset is (0.2, 0.5).
		int row = (frame-1)/total_col;
		int col = (frame-1)%total_col;
		this.renderer.material.mainTextureOffset = new Vector2(percent_col*col,percent_row*row);
		
		if(stopHere){
			RemoveEnterFrame();
		}
	}
	
	public void gotoAndStop(int frame){
		
		if(frame <= _totalFrames && frame >0){
			m_end = false;
			// If the clip is already on this frame, nothing is redrawn and ticking is not stopped.
			if(_currentFrame != frame){
				setCurrentFrame(frame,true);
			}
		}else{
			print ("Error===frame>totalFrames");
		}
	}
	
	public void gotoAndPlay(int frame){
		if(frame <= _totalFrames ){
			// The frame is set directly, so the next tick shows the frame after it in the current
			// direction.
			_currentFrame = frame;
			m_end = false;
			onEnterFrame("enterFrame",null);
		}
	}
	
	
	public void nextFrame(){
		if(_currentFrame+1 <= _totalFrames){
			gotoAndStop(_currentFrame+1 );
		}else{
			gotoAndStop(1);
		}
	}
	
	public void prevFrame(){
		if(_currentFrame-1 >0){
			gotoAndStop(_currentFrame-1 );
		}else{
			gotoAndStop(_totalFrames);
		}
	}
	
	
	public void play(){
		if(_currentFrame+1 <= _totalFrames ){
			m_end = false;
			onEnterFrame("enterFrame",null);
		}
	}
	
	public void stop(){
		RemoveEnterFrame();
	}
	
	public void playAndStopAtFrame(int frame){
		if(frame>0 && frame<=totalFrames){
			m_end = false;
			m_dir = 1;
			stopFrame = frame;
			onEnterFrame("enterFrame",null);
		}
	}
	
	public void playAndStopAtFrame(int from,int to){
		m_end = false;
		m_dir = 1;
		// Starting one before from makes the first tick show from itself.
		_currentFrame = from-1;
		stopFrame = to;
		onEnterFrame("enterFrame",null);
	}
	
	public void backAndStopAtFrame(int frame){
		if(frame>0 && frame<=totalFrames){
			m_end = false;
			m_dir = -1;
			stopFrame = frame;
			onEnterFrame("enterFrame",null);
		}
	}
	
	public void backAndStopAtFrame(int from,int to){
		m_end = false;
		m_dir = -1;
		_currentFrame = from+1;
		if(_currentFrame > _totalFrames + 1){
			_currentFrame = _totalFrames + 1;
		}
		stopFrame = to;
		onEnterFrame("enterFrame",null);
	}
	
	/// <summary>
	/// Clears events, then the base Dispose stops ticking and destroys the GameObject.
	/// </summary>
	public void Dispose(){
		clearEvents();
		base.Dispose ();
		Destroy(this.gameObject);
	}
	
}
