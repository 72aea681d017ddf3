/// <summary>
/// Declares tOut, tIn and tUpdate hooks for objects reacting to a role change.
/// </summary>
public interface IOnRoleChange
{
	void tOut();

	void tIn();

	void tUpdate();
}
