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

/// <summary>
/// One action per id taking an argument; ExecuteAndRemove runs it once and drops it.
/// </summary>
public class EventDictionary<ID, T> {

	private Dictionary<ID, System.Action<T>> mBuffer = new Dictionary<ID, System.Action<T>>();

	private EventDictionary() {
	}

	public static EventDictionary<ID, T> Create() {
		return new EventDictionary<ID, T>();
	}

	// A new action for the same id replaces the old one.
	public void RegistEventSingle(ID id, System.Action<T> act) {
		mBuffer[id] = act;
	}

	public void ExecuteAndRemove(ID id, T arg) {
		System.Action<T> act;
		if (mBuffer.TryGetValue(id, out act)) {
			mBuffer.Remove(id);
			if (act != null) {
				act(arg);
			}
		}
	}
}
