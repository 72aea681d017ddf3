/// <summary>
/// Exposes one parameterless Update method so a caller can drive the object's updates.
/// </summary>
public interface IUpdate
{
	void Update();
}
