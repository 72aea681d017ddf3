/// <summary>
/// Chain link carrying a priority that tries to set the current role, returning whether it
/// succeeded.
/// </summary>
public interface ISetRoleChain
{
	int priority
	{
		get;
	}

	bool SetCurRole();
}
