/*
 * Wraps a GameObject in Flash-style display properties. x, y, rotation, alpha, scale and visible
 * map to the transform, the material color and the active state. Positions are cached in Flash
 * coordinates and converted through CoordinateSystem. onEnterFrame registers a method name, and
 * Update sends it as a message every DalayTime seconds until RemoveEnterFrame is called. MovieClip
 * drives its frames through this tick.
 */
using UnityEngine;
using System.Collections;

public class Sprite : EventDispatcher
{

	private bool Runing = false;
	private float LastTime = 0;


	private string UpdateHandle;
	private Hashtable UpdatePara;

	private float _x;

	public float  x {
		get{ return _x;}
		set{
			_x = value;
			SetFlashPostion (_x, _y);
			
		}
	}

	private float _y;

	public float y {
		get{ return _y;}
		set{
			_y = value;
			SetFlashPostion (_x, _y);
			
		}
	}

	/// <summary>
	/// Unlike x, this only updates the cached value and does not move the object.
	/// </summary>
	public float X {
		get{ return _x;}
		set {
			_x = value;
		}
	}

	public float Y {
		get{ return _y;}
		set {
			_y = value;
		}
	}

	public void ReSetPostion ()
	{
		// Transform units are multiplied by 100 before being converted back to Flash coordinates.
		_x = CoordinateSystem.UnityXToFlashX (this.transform.position.x * 100);
		_y = CoordinateSystem.UnityYToFlashY (this.transform.position.y * 100);

	}


	private float _rotation;

	public float  rotation {
		get{ return _rotation;}
		set {
			_rotation = value;
			SetFlashRotation ();
		}
	}


	private float _alpha = 1f;

	public float alpha {
		get{ return _alpha;}
		set {
			_alpha = value;
			alphaTo (this.gameObject, _alpha);
		}
	}

	private bool Enable {
		get{
			return this.gameObject.activeSelf;
		}
		set{ 
			
			this.gameObject.SetActive (value);
		}
		
	}

	public bool visible {
		get {
			return Enable;
		}
		set {			
			
		
			
			// Only a change of state has an effect, and the 2D collider is switched along with the
			// active state so collision follows visibility.
			if(value == true)
			{
				if(!this.Enable){
				this.Enable = true;
				
				if(this.gameObject.collider2D != null){
						this.gameObject.collider2D.enabled = true;
					}
				}
			}else{
				if(this.Enable){
					this.Enable = false;
					
					if(this.gameObject.collider2D != null){
						this.gameObject.collider2D.enabled = false;
					}
				}
			}
		}
	}

	public float scale {
		
		get{
			
			// Scale is uniform, and the getter reads only the x axis.
			return this.transform.localScale.x;
		}
		set{
			this.transform.localScale = new Vector3 (value, value, value);
		}
		
	}

	public void SetPostion (float x, float y)
	{
		this.transform.position = new Vector3 (CoordinateSystem.getRealPos (x), CoordinateSystem.getRealPos (y), this.transform.position.z);
	}

	public void SetLocalPostion (float x, float y)
	{
		this.transform.localPosition = new Vector3 (CoordinateSystem.getRealPos (x), CoordinateSystem.getRealPos (y), this.transform.localPosition.z);
	}

	public void SetFlashPostion (float x, float y)
	{
		_x = x;
		_y = y;
		SetPostion (CoordinateSystem.FlashXToUnityX (x), CoordinateSystem.FlashYToUnityY (y));
	}

	public void SetFlashRotation ()
	{
		if(!float.IsNaN(_rotation))
		{
			// The sign is flipped before applying, and a NaN rotation is logged and not applied.
			this.transform.eulerAngles = new Vector3 (0f, 0f, -_rotation);
		}else{
			print("is Nan============"+_rotation);
		}
		
	}

	private void alphaTo (GameObject target, float a)
	{
		
		// Children are handled first, recursively. Each renderer is set to white with alpha a,
		// through _TintColor when the first material has that property and through the material
		// color otherwise, so any RGB tint is replaced.
		foreach (Transform k in target.transform) {
			
			alphaTo (k.gameObject, a);
			
			
		}
		
		if (target.renderer) {
			
			if (target.gameObject.renderer.materials.Length > 0) {
					
				if (target.gameObject.renderer.materials [0].HasProperty ("_TintColor")) {
					target.gameObject.renderer.materials [0].SetColor ("_TintColor", new Color (1f, 1f, 1f, a));
				} else {
					target.gameObject.renderer.materials [0].color = new Color (1f, 1f, 1f, a);
				}
				
			} else {
				target.gameObject.renderer.material.color = new Color (1f, 1f, 1f, a);
			}
			
		}
		
	}

	protected bool PauseRuning = false;


	/// <summary>
	/// Seconds between enter-frame calls; at 60 fps, 0.018 fires about every second frame.
	/// </summary>
	protected float DalayTime = 0.018f;

	// Update is called once per frame
	private void Update ()
	{
		if (Runing && !PauseRuning) {
			
			DoEnterEvent ();
		}
	}

	private void DoEnterEvent ()
	{
		// A LastTime of 0 marks a fresh start, so the first call comes one DalayTime after the
		// first tick rather than at once.
		if (LastTime == 0) 
		{
			LastTime  = Time.time;
		}
		float time = Time.time;
		if (time - LastTime >= DalayTime) {

			LastTime = time;
			
			// A "target" entry in the parameters sends the message to that object; otherwise it
			// goes to this GameObject.
			if (UpdatePara != null && UpdatePara.Contains ("target")) {
				(UpdatePara ["target"] as PageInterface).SendMessage(UpdateHandle, UpdatePara);
			} else {
				this.gameObject.SendMessage(UpdateHandle, UpdatePara);
			}
		}
		
	}


	public void onEnterFrame (string updateHandle, Hashtable updatePara)
	{
		// Any earlier handler is replaced, so only one handler runs at a time.
		LastTime = 0;
		UpdateHandle = updateHandle;
		UpdatePara = updatePara;
		Runing = true;
		
	}

	public void RemoveEnterFrame ()
	{
		Runing = false;
		UpdateHandle = null;
		UpdatePara = null;
		
	}

	public bool isRunning ()
	{
		return Runing;
	}


	/// <summary>
	/// After parenting, the child optionally snaps to the parent's position, then its cached Flash
	/// coordinates are read back from its new transform.
	/// </summary>
	public void addChild (UnityEngine.Object child, bool isParentPostion=true)
	{
		if (child is MonoBehaviour) {
			(child as MonoBehaviour).transform.parent = this.transform;
			if (isParentPostion) {
				(child as MonoBehaviour).transform.position = new Vector3 (this.transform.position.x, this.transform.position.y, this.transform.position.z);
			}
		}
		if (child is Sprite) {
			(child as Sprite).ReSetPostion ();
		} else if (child is BaseSprite) {
			(child as BaseSprite).ReSetPostion ();
		}
	}

	public virtual void Dispose ()
	{
		RemoveEnterFrame ();
		Destroy (this.gameObject);
		
	}



}
