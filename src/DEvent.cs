/// <summary>
/// Carries a pointer x/y pair and the name of the drag event.
/// </summary>
public class DEvent{

	public float xx;
	public float yy;
	
	public DEvent(float xx,float yy){
		this.xx = xx;
		this.yy = yy;
	}
	
	public static string EVENT_MOUSE_DRAGING = "mouse_draging";
}
