/*
 * Declares two callback delegate types and UpdateEvent, which pairs a state string with a type.
 */
using UnityEngine;

public delegate void DataEventHandlerFunction(CEvent e);

public delegate void EventHandlerFunction();
public class UpdateEvent{
	public int type;
	public string state = string.Empty;
	public UpdateEvent(string state,int type) {
		this.type = type;
		this.state = state;
	}
}
