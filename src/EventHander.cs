/// <summary>
/// Generic callback taking one argument of type T and returning nothing.
/// </summary>
public delegate void EventHander<T>(T t);
