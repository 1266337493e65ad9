/// <summary>
/// Pairs an event type name with its data, for listeners that take one argument.
/// </summary>
public class CEvent {
	public string type;
	public object data;
	
	public CEvent(string type, object data) {
		this.type = type;
		this.data = data;
	}
}
