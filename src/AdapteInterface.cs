/*
 * Sprite base for screen adaptation: subclasses override Adaptation, and two helpers shift a
 * transform, moving it left by the first amount and up by the second.
 */
using UnityEngine;

public class AdapteInterface : Sprite 
{
	[HideInInspector]
	public bool Adapted;
	
	public AdapteInterface()
	{
	}
	//屏幕适配
	public virtual void Adaptation()
	{
	
	}
  
    public void MoveBy(Transform Obj, float bxNum, float byNum)
    {
        Obj.position = new Vector3(Obj.position.x - bxNum, Obj.position.y + byNum, Obj.position.z);
    }

    public void MoveLocalBy(Transform Obj, float bxNum, float byNum)
    {
        Obj.localPosition = new Vector3(Obj.localPosition.x - bxNum, Obj.localPosition.y + byNum, Obj.localPosition.z);
    }
  
   public override void Dispose()
	{
		base.Dispose();
	}
}
