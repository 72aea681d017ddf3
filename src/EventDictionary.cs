using UnityEngine;
using System.Collections.Generic;

public class EventDictionary<ID> {
	
	private Dictionary<ID, System.Action> mBuffer;
	
	private EventDictionary() {
		mBuffer = new Dictionary<ID, System.Action>();
	}
	
	public static EventDictionary<ID> Create() {
		return  new EventDictionary<ID>();
	}
	
	public void RegistEvent(ID id, System.Action act) {
		if (mBuffer.ContainsKey(id)) {
			// Combining appends, so actions fire in registration order, and one action added twice
			// fires twice.
			mBuffer[id] += act;
		}
		else {
			mBuffer.Add(id, act);
		}
	}
	
	public void RemoveEvent(ID id, System.Action act) {
		if (mBuffer.ContainsKey(id)) {
			mBuffer[id] -= act;
			// Removing the last action leaves the delegate null; dropping the key keeps Execute
			// from calling a null delegate.
			if (mBuffer[id] == null) {
				mBuffer.Remove(id);
			}
		}
	}
	
	public void Execute(ID id) {
		if (mBuffer.ContainsKey(id)) {
			mBuffer[id]();
		}
	}
}
