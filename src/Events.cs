namespace Events
{
    /// <summary>
    /// An event handed to listeners (IDispatcher).
    /// </summary>
    public interface IEvent
    {
    }

    public delegate void Listener(IEvent e);
}
