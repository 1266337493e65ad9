/*
 * Keeps a list of listeners for each event type string, in the order they were added. dispatch
 * calls every listener of that type: no-argument handlers are called plainly, and the others get a
 * new CEvent holding the type and data.
 */
using UnityEngine;
using System.Collections;

public class EventDispatcher : MonoBehaviour {
	private Hashtable Listeners = new Hashtable();
	
	public void addEventListener(string type, EventHandlerFunction listener) {
		AddListener(type, listener);
	}
	
	public void addEventListener(string type, DataEventHandlerFunction listener) {
		AddListener(type, listener);
	}
	
	public void removeEventListener(string type, EventHandlerFunction listener) {
		RemoveListener(type, listener);
	}
	
	public void removeEventListener(string type, DataEventHandlerFunction listener) {
		RemoveListener(type, listener);
	}
	
	/// <summary>
	/// Adding one listener twice makes it run twice per dispatch, and a removal takes out only its
	/// first copy.
	/// </summary>
	private void AddListener(string type, object listener) {
		if (!Listeners.ContainsKey(type)) {
			Listeners.Add(type, new ArrayList());
		}
		((ArrayList)Listeners[type]).Add(listener);
	}
	
	private void RemoveListener(string type, object listener) {
		if (Listeners.ContainsKey(type)) {
			((ArrayList)Listeners[type]).Remove(listener);
		}
	}
	
	public void dispatch(string type) {
		dispatch(type, null);
	}
	
	public void dispatch(string type, object data) {
		if (!Listeners.ContainsKey(type)) {
			return;
		}
		// The loop runs over a copy, so listeners that add or remove handlers during the dispatch
		// cannot shift it.
		ArrayList list = new ArrayList((ArrayList)Listeners[type]);
		for (int i = 0; i < list.Count; i++) {
			// Any entry that is not a no-argument handler is called as a data handler.
			if (list[i] is EventHandlerFunction) {
				(list[i] as EventHandlerFunction)();
			} else {
				(list[i] as DataEventHandlerFunction)(new CEvent(type, data));
			}
		}
	}
	
	public void clearEvents() {
		Listeners.Clear();
	}
}
