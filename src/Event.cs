/// <summary>
/// Holds the string names for the mouse up, drag, down and per-frame events.
/// </summary>
public class Event {

	public static string EVENT_MOUSE_UP = "uevent_mouse_up";
	public static string EVENT_MOUSE_DRAG = "uevent_mouse_drag";
	public static string EVENT_MOUSE_DOWN = "uevent_mouse_down";
	public static string EVENT_ENTERFRAME = "uevent_enteframe";
}
