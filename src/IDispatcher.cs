/*
 * String-keyed event bus contract; the dispatched event payload is optional and defaults to null.
 */
using Events;

public interface IDispatcher
{
	void registEvent(string eve, Listener cb);

	void dispatchEvent(string eve, IEvent e = null);

	void removeEvent(string eve, Listener cb);
}
